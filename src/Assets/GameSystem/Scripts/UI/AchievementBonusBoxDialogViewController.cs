/*
 * Shows a dialog that announces an achievement reward from a UserBonusData with a localized title,
 * description and message, and runs the caller's callback when it is dismissed. Show pushes a
 * back-key callback to GameSystem and Hide pops one, so each Show needs one Hide. The OK button
 * and the back key both go through OnClickOkButton, which hides the dialog before it runs the
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class AchievementBonusBoxDialogViewController : MonoBehaviour
{

	[SerializeField]
	DialogComponent m_Dialog;

	[SerializeField]
	Text m_TitleText;

	[SerializeField]
	Text m_DescriptionText;

	[SerializeField]
	Text m_MessageText;

	Action m_CallbackOkButton;


	public void Show(UserBonusData bonusData, Action callback)
	{
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			OnClickOkButton();
		});

		m_CallbackOkButton = callback;

		//テキストの設定
		m_TitleText.text = MasterData.TextResources.GetByKey("ACHIEVEMENT_GET_DIALOG_TITLE");
		m_TitleText.font = Singleton<ResourceManager>.Instance.GetFont();

		// The key is built from the achievement id, so AchievementId 12 gives
		// ACHIEVEMENT_DESCRIPTION_ID_12; a key with no text comes back unchanged.
		string str = string.Format("ACHIEVEMENT_DESCRIPTION_ID_{0}", bonusData.AchievementId );
		m_DescriptionText.text = MasterData.TextResources.GetByKey(str);
		m_DescriptionText.font = Singleton<ResourceManager>.Instance.GetFont();
		//報酬がジュエル
		if(bonusData.RewardTypeId == 1)
		{
			m_MessageText.text = System.String.Format(MasterData.TextResources.GetByKey("ACHIEVEMENT_GET_DIALOG_MESSAGE_JEWEL"), bonusData.Count );
		}
		
		//報酬がギミックアンロック
		else
		{
			m_MessageText.text = MasterData.TextResources.GetByKey("ACHIEVEMENT_GET_DIALOG_MESSAGE_UNLOCK");
		}
		m_MessageText.font = Singleton<ResourceManager>.Instance.GetFont();

		m_Dialog.Show();
	}

	public void Hide()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		m_Dialog.Hide();
	}

	public bool IsShow()
	{
		return gameObject.activeSelf;
	}

	public void OnClickOkButton()
	{
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON);
		Hide();
		if(m_CallbackOkButton==null)return;

		//OKボタンが押された時のコールバック
		m_CallbackOkButton();
	}

}
