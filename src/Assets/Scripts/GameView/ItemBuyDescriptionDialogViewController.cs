/*
 * Shows the details of one gimic item and lets the player get it, either by spending jewels or,
 * when the balance is short, by watching a rewarded video. Show fills the name, description and
 * icon from the gimic ID, and shows only one of the buy and ad buttons, depending on
 * IsEnoughJewel. Buying deducts the jewels here before the buy callback runs. The ad path runs the
 * ad callback from SuccessShowAd on the CLOSE status and does not touch the jewels. Show pushes no
 * back-key callback, yet Hide pops one, so the caller must push one before each Show.
 */
using System;
using System.Collections;
using MasterData;
using UnityEngine;
using UnityEngine.UI;

public class ItemBuyDescriptionDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_Dialog;

	[SerializeField]
	private GameObject m_BuyButtonObject;

	[SerializeField]
	private GameObject m_ShowAdButtonObject;

	[SerializeField]
	private GameObject m_CloseButtonObject;

	[SerializeField]
	private GameObject m_OwnJewelObject;

	[SerializeField]
	private GameObject m_MessageObject;

	[SerializeField]
	private Image m_ItemImage;

	[SerializeField]
	private Text m_ItemName;

	[SerializeField]
	private Text m_ItemDescription;

	[SerializeField]
	private Text m_OwnJewelCount;

	[SerializeField]
	private Text m_ItemCost;

	[SerializeField]
	private Text m_ShowAdButtonText;

	/// <summary>
	/// Kept for the gimic name lookup in the ad tracking call, which happens long after Show.
	/// </summary>
	private int m_GimicId;

	private int m_Price;

	private Action m_CallbackBuyButton;

	private Action m_CallbackShowAdButton;

	public void Show(int gimicId, int price, Action callbackBuyButton, Action callbackShowAdButton)
	{
		this.m_GimicId = gimicId;
		this.m_Price = price;
		this.m_CallbackBuyButton = callbackBuyButton;
		this.m_CallbackShowAdButton = callbackShowAdButton;
		// The keys are built from the ID: for example, gimicId 3 reads GIMIC_NAME_ID_3.
		this.m_ItemName.text = TextResources.GetByKey(string.Format("GIMIC_NAME_ID_{0}", gimicId));
		this.m_ItemName.font = Singleton<ResourceManager>.Instance.GetFont();
		this.m_ItemDescription.text = TextResources.GetByKey(string.Format("GIMIC_DESCRIPTION_ID_{0}", gimicId));
		this.m_ItemDescription.font = Singleton<ResourceManager>.Instance.GetFont();
		this.m_OwnJewelCount.text = Singleton<GameSystem>.Instance.GetJewel().ToString();
		this.m_ItemCost.text = price.ToString();
		this.m_ItemImage.sprite = Singleton<ResourceManager>.Instance.GetGimicIconSprite(gimicId);
		this.m_Dialog.Show(null);
		// Exactly one of the buy and ad buttons is visible.
		bool isEnoughJewel = Singleton<GameSystem>.Instance.IsEnoughJewel(this.m_Price);
		this.m_BuyButtonObject.SetActive(isEnoughJewel);
		this.m_ShowAdButtonObject.SetActive(!isEnoughJewel);
		this.m_ShowAdButtonText.text = TextResources.GetByKey("GAME_SHOW_AD_DIALOG_BUTTON");
		this.m_ShowAdButtonText.font = Singleton<ResourceManager>.Instance.GetFont();
	}

	public void Hide()
	{
		this.m_Dialog.Hide();
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
	}

	public void OnClickBuyButton()
	{
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
		// Checked again at click time, so jewels are spent only if the balance still covers the
		// price.
		if (Singleton<GameSystem>.Instance.IsEnoughJewel(this.m_Price))
		{
			Singleton<GameSystem>.Instance.UseJewel(this.m_Price);
			// Also counted toward the jewels spent before the game starts. ItemBuyObject subtracts
			// this again if the purchase is cancelled.
			Singleton<GameSystem>.Instance.AddUseJewelBeforeGameStart(this.m_Price);
			this.Hide();
			if (this.m_CallbackBuyButton != null)
			{
				this.m_CallbackBuyButton();
			}
		}
		else
		{
			// The dialog stays open behind this message.
			Singleton<DialogManager>.Instance.MessageDialogViewController.ShowOneButtonDialog("コインが足りません", null, null);
		}
	}

	public void OnClickCancelButton()
	{
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_2_CLICK_CLOSE, 0.5f);
		this.Hide();
	}

	public void OnClickShowAdButton()
	{
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
		// When offline, no ad is requested, and FailedShowAd shows the error.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.FailedShowAd();
			return;
		}
		AdfurikunMovieRewardUtility.instance.setMovieRewardSrcObject(base.gameObject);
		AdfurikunMovieRewardUtility.instance.playMovieReward();
	}

	private void SuccessShowAd()
	{
		// Nothing is added to the jewel balance here. The item itself is the reward, and it is
		// delivered through the ad callback after Hide.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Singleton<SoundManager>.Instance.PlayBGM();
		Singleton<TapjoyManager>.Instance.Tracking("bonus", "bonus-zero_jewel_ad", "item_set", Gimics.Get(this.m_GimicId).name, 0L);
		this.Hide();
		if (this.m_CallbackShowAdButton != null)
		{
			this.m_CallbackShowAdButton();
		}
	}

	private void FailedShowAd()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Tracking is skipped when offline, but the error dialog appears in both cases.
			Singleton<TapjoyManager>.Instance.Tracking("ad_video", "ad_video", "game_item_buy", "failure", 0L);
		}
		Singleton<DialogManager>.Instance.MessageDialogViewController.ShowNetworkError(null);
	}

	private void MovieRewardCallback(ArrayList arr)
	{
		// The status layout matches the login bonus dialog: status, then message, then ad network
		// key. Only NOT_PREPARED and CLOSE change the dialog's state, and SHOW_START stops the
		// BGM.
		AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)arr[0];
		string message = arr[1] as string;
		string adNetworkKey = arr[2] as string;
		switch (status)
		{
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:
			this.FailedShowAd();
			Debug.Log(message + ":準備が未完了");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARED:
			Debug.Log(message + ":準備完了(" + adNetworkKey + ")");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_START:
			Singleton<SoundManager>.Instance.StopBGM();
			Debug.Log(message + ":再生開始");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_FINISH:
			Debug.Log(message + ":再生完了");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_FAILED:
			Debug.Log(message + ":再生失敗");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			this.SuccessShowAd();
			Debug.Log(message + ":閉じる");
			break;
		}
	}
}
