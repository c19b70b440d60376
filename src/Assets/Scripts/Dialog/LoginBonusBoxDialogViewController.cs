/*
 * Runs the login-bonus dialog in two modes. Show offers a rewarded video: OK starts the ad through
 * AdfurikunMovieRewardUtility, MovieRewardCallback receives its status, and on CLOSE SuccessShowAd
 * grants the jewels, saves, and turns the button into a plain OK. ShowForWebGL skips the ad, hides
 * the video image and close button, and moves the layout so that OK just hides the dialog.
 * m_IsShowAd is the shared state that switches OK from "play ad" to "hide and report true". Both
 * Show variants push a back-key callback that Hide pops, so each shown dialog must end in exactly
 * one Hide.
 */
using System;
using System.Collections;
using MasterData;
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusBoxDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_Dialog;

	[SerializeField]
	private GameObject m_CloseButton;

	[SerializeField]
	private Text m_TitleText;

	[SerializeField]
	private Text m_MessageText;

	[SerializeField]
	private Text m_ButtonText;

	[SerializeField]
	private GameObject m_VideoImageObject;

	[SerializeField]
	private GameObject m_EffectObject;

	[SerializeField]
	private GameObject m_JewelObject;

	[SerializeField]
	private GameObject m_OkButton;

	[SerializeField]
	private GameObject m_EffectJewelObject;

	/// <summary>
	/// True once the reward has been granted, or from the start in the WebGL mode. OnClickOkButton
	/// branches on it, and OnClickCloseButton passes it to the callback.
	/// </summary>
	private bool m_IsShowAd;

	/// <summary>
	/// Receives whether the reward was obtained. It is invoked only when the dialog is hidden
	/// through the OK or close handlers.
	/// </summary>
	private Action<bool> m_CallbackOkButton;

	public void Show(Action<bool> callback)
	{
		// Here the back key acts as the close button; the matching pop is in Hide.
		Singleton<GameSystem>.Instance.PushBackKeyCallback(delegate
		{
			this.OnClickCloseButton();
		});
		this.m_EffectJewelObject.gameObject.SetActive(false);
		this.m_CloseButton.gameObject.SetActive(true);
		this.m_CallbackOkButton = callback;
		// Reset so that a reused dialog starts in the play-ad state again.
		this.m_IsShowAd = false;
		this.m_TitleText.text = TextResources.GetByKey("LOGIN_BONUS_GET_DIALOG_TITLE");
		this.m_TitleText.font = Singleton<ResourceManager>.Instance.GetFont();
		this.m_MessageText.text = TextResources.GetByKey("LOGIN_BONUS_GET_DIALOG_MESSAGE");
		this.m_MessageText.font = Singleton<ResourceManager>.Instance.GetFont();
		// The format's {0} is filled with 2.
		this.m_ButtonText.text = string.Format(TextResources.GetByKey("LOGIN_BONUS_MULTY_BUTTON"), 2);
		this.m_ButtonText.font = Singleton<ResourceManager>.Instance.GetEnglishFont();
		this.m_VideoImageObject.SetActive(true);
		this.m_Dialog.Show(null);
	}

	public void ShowForWebGL(Action<bool> callback)
	{
		// The close button is hidden in this mode, so the back key goes to OK instead.
		Singleton<GameSystem>.Instance.PushBackKeyCallback(delegate
		{
			this.OnClickOkButton();
		});
		this.m_IsShowAd = true;
		this.m_EffectJewelObject.gameObject.SetActive(false);
		this.m_CloseButton.gameObject.SetActive(false);
		this.m_VideoImageObject.SetActive(false);
		this.m_CallbackOkButton = callback;
		this.m_TitleText.text = TextResources.GetByKey("LOGIN_BONUS_GET_DIALOG_TITLE");
		this.m_TitleText.font = Singleton<ResourceManager>.Instance.GetFont();
		this.m_TitleText.transform.localPosition = new Vector3(0f, 310f, 0f);
		// Shows the jewel amount: for example, a define value of 10 gives "x10".
		this.m_MessageText.text = string.Format("x{0}", GameDefines.GetByKey("KEY_LOGIN_BONUS_GET_JEWEL"));
		this.m_MessageText.font = Singleton<ResourceManager>.Instance.GetEnglishFont();
		this.m_ButtonText.text = TextResources.GetByKey("COMMON_BUTTON_OK");
		this.m_ButtonText.font = Singleton<ResourceManager>.Instance.GetEnglishFont();
		// This overwrites the title position set above. The positions set here stay in place
		// afterwards, because Show does not set them.
		this.m_TitleText.transform.localPosition = new Vector3(0f, 325f, 0f);
		this.m_MessageText.transform.localPosition = new Vector3(0f, -135f, 0f);
		this.m_EffectObject.transform.localPosition = new Vector3(0f, -20f, 0f);
		this.m_JewelObject.transform.localPosition = new Vector3(0f, 40f, 0f);
		this.m_OkButton.transform.localPosition = new Vector3(0f, -310f, 0f);
		this.m_Dialog.Show(null);
	}

	public void Hide()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		this.m_Dialog.Hide();
	}

	public bool IsShow()
	{
		return base.gameObject.activeSelf;
	}

	public void OnClickOkButton()
	{
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
		// Without a network connection the ad is not attempted, and the error dialog appears
		// instead.
		if (!this.m_IsShowAd && Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.FailedShowAd();
		}
		else if (!this.m_IsShowAd)
		{
			// The dialog stays open here. Nothing is granted until MovieRewardCallback handles
			// CLOSE.
			AdfurikunMovieRewardUtility.instance.setMovieRewardSrcObject(base.gameObject);
			AdfurikunMovieRewardUtility.instance.playMovieReward();
		}
		else
		{
			// Reached after the reward or in WebGL mode, so the callback always receives true.
			this.Hide();
			if (this.m_CallbackOkButton == null)
			{
				return;
			}
			this.m_CallbackOkButton(true);
		}
	}

	public void OnClickCloseButton()
	{
		this.Hide();
		if (this.m_CallbackOkButton == null)
		{
			return;
		}
		// Reports false if the dialog is closed before the ad reward. It reports true if the back
		// key is used after the reward, since the close button itself is hidden by then.
		this.m_CallbackOkButton(this.m_IsShowAd);
	}

	/// <summary>
	/// Grants the jewels and saves at once, but leaves the dialog open with an OK button, so the
	/// player dismisses it through OnClickOkButton.
	/// </summary>
	private void SuccessShowAd()
	{
		this.m_IsShowAd = true;
		this.m_ButtonText.text = TextResources.GetByKey("COMMON_BUTTON_OK");
		this.m_ButtonText.font = Singleton<ResourceManager>.Instance.GetEnglishFont();
		this.m_CloseButton.gameObject.SetActive(false);
		Singleton<GameSystem>.Instance.AddJewel(GameDefines.GetByKey("KEY_LOGIN_BONUS_GET_JEWEL"));
		// Forces landscape-left orientation and starts the BGM again, which SHOW_START stopped.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Singleton<SoundManager>.Instance.PlayBGM();
		Singleton<TapjoyManager>.Instance.Tracking("bonus", "bonus-login_ad", 1L);
		Singleton<GameSystem>.Instance.SaveData();
	}

	private void FailedShowAd()
	{
		// Tracking is skipped when offline, but the network error dialog appears in both cases.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Singleton<TapjoyManager>.Instance.Tracking("ad_video", "ad_video", "top_login_bonus", "failure", 0L);
		}
		Singleton<DialogManager>.Instance.MessageDialogViewController.ShowNetworkError(null);
	}

	private void MovieRewardCallback(ArrayList arr)
	{
		// arr carries the status at index 0, a message at 1 and an ad network key at 2. The status
		// is unboxed to int before the enum cast.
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
		// The reward is granted on CLOSE, not on SHOW_FINISH. SHOW_FAILED only logs and leaves the
		// dialog open.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			this.SuccessShowAd();
			Debug.Log(message + ":閉じる");
			break;
		}
	}
}
