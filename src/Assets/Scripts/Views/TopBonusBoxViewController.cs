/*
 * The title-screen box of achievement rewards, kept in the saved user data. Unlocking an
 * achievement adds its reward by key. Tapping the box opens the oldest reward in a dialog, and
 * when the dialog calls back, the jewels are paid, the reward is removed and the data is saved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// タイトル画面のボーナスボックス (実績の報酬)
public class TopBonusBoxViewController : MonoBehaviour
{
	[SerializeField]
	private GameObject m_BoxObject = null;
	[SerializeField]
	private Text m_CountText = null;

	void Awake()
	{
		UpdateBox();
	}

	// 実績達成時に報酬をボックスに入れる
	public void SetAchievementBonusBox( string androidKey )
	{
		MasterData.AchievementData[] datas = MasterData.Achievements.ToArray();
		for ( int i = 0; i < datas.Length; i++ )
		{
			// Only the first row with a matching android_key is added; an unknown key adds
			// nothing.
			if ( datas[i].android_key != androidKey )
			{
				continue;
			}

			UserBonusData bonusData = new UserBonusData();
			bonusData.RewardTypeId = datas[i].reward_type_id;
			bonusData.Count = datas[i].reward_count;
			bonusData.AchievementId = datas[i].id;

			Singleton<GameSystem>.Instance.GetUserData().BonusDatas.Add( bonusData );
			Singleton<GameSystem>.Instance.SaveUserData();
			UpdateBox();
			return;
		}
	}

	// ボックスを押したら古いものから開ける
	public void OnClickBox()
	{
		List<UserBonusData> bonusDatas = Singleton<GameSystem>.Instance.GetUserData().BonusDatas;
		if ( bonusDatas.Count == 0 )
		{
			return;
		}

		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f );

		// Index 0 is the oldest, because new rewards are appended with Add.
		UserBonusData bonusData = bonusDatas[0];
		Singleton<DialogManager>.Instance.AchievementBonusBoxDialog.Show( bonusData, () =>
		{
			// 報酬がジュエルなら受け取る (アンロックは達成で済んでいる)
			if ( bonusData.RewardTypeId == 1 )
			{
				Singleton<GameSystem>.Instance.AddJewel( bonusData.Count );
			}
			// The reward is removed and saved only here, so it stays in the box until the dialog
			// calls back.
			bonusDatas.Remove( bonusData );
			Singleton<GameSystem>.Instance.SaveData();
			UpdateBox();
		} );
	}

	// 残りがある時だけボックスを出す
	private void UpdateBox()
	{
		int count = Singleton<GameSystem>.Instance.GetUserData().BonusDatas.Count;
		m_BoxObject.SetActive( count > 0 );
		m_CountText.gameObject.SetActive( count > 0 );
		m_CountText.text = count.ToString();
	}
}
