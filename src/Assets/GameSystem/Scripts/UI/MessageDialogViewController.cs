/*
 * Drives one shared message dialog in several layouts, plus a separate simple dialog for a
 * save-data message. The public layout methods push a back-key callback to GameSystem, show the
 * dialog, and set its text, fonts, positions, visible buttons and callbacks. The OnClick handlers
 * pop that callback, play a sound, hide the dialog and then run the stored callback if it is set.
 * The callbacks live in fields shared by all layouts, so a later Show replaces what an earlier one
 * stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MasterData;


/// <summary>
/// ゲーム開始前に良く使うメッセージを表示する
/// </summary>
public class MessageDialogViewController : MonoBehaviour
{
	[SerializeField]
	DialogComponent m_Dialog;

	[SerializeField]
	DialogComponent m_SimpleDialog;

  [SerializeField]
  Text m_Message;

  [SerializeField]
  Text m_SimpleDialogMessage;

	[SerializeField]
	Text m_TextButton1;

	[SerializeField]
	Text m_TextButton2;

	[SerializeField]
	private Text m_TextShopButton;

	[SerializeField]
	GameObject m_Button1;

	[SerializeField]
	GameObject m_Button2;

	[SerializeField]
	GameObject m_ShowAdButton;

	[SerializeField]
	private GameObject m_ShopButton;

	[SerializeField]
	GameObject m_ButtonClose;
	
  /// <summary>
  /// Run by OnClickButton1 after the dialog hides; set by the tutorial, one-button, ad and shop
  /// layouts.
  /// </summary>
  Action m_CallbackButton1;

  Action m_CallbackButton2;

  /// <summary>
  /// Run by OnClickCloseButton, and so also by OnClickButton2.
  /// </summary>
  Action m_CallbackButtonClose;

  Action m_CallbackSimpleDialogButton;

  /// <summary>
  /// ダイアログを表示しているか
  /// </summary>
  /// <returns><c>true</c>, if show was ised, <c>false</c> otherwise.</returns>
  public bool IsShow()
  {
    // Reports whether this controller's GameObject is active, not whether m_Dialog or
    // m_SimpleDialog is shown.
    return gameObject.activeSelf;
  }

  /// <summary>
  /// Uses the separate simple dialog, where the back key and the OK button both run
  /// OnClickSimpleDialogOKButton. SAVE_DATA_DESCRIPTION is used as a format string, with "LOAD" as
  /// {0}.
  /// </summary>
  public void ShowSaveGameDataSimpleDialog( Action callback )
  {
    Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
    {
      OnClickSimpleDialogOKButton();
    });

    m_SimpleDialog.Show();
    m_SimpleDialogMessage.text = string.Format(MasterData.TextResources.GetByKey("SAVE_DATA_DESCRIPTION"), "LOAD");
    m_SimpleDialogMessage.font = Singleton<ResourceManager>.Instance.GetFont();

    m_CallbackSimpleDialogButton = callback;
  }

	/// <summary>
	/// Only shows the main dialog; the calling layout method pushes the back-key callback itself
	/// before this.
	/// </summary>
	void Show()
	{
		m_Dialog.Show();
	}

	//2択ダイアログ表示
	public void ShowDialogForTutorial(Action callbackButton1, Action callbackButton2)
	{
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			OnClickCloseButton();
		});

		Show();
		//メッセージ
		m_Message.text = MasterData.TextResources.GetByKey("RESULT_TUTORIAL_DIALOG_TITLE");
		m_Message.font = Singleton<ResourceManager>.Instance.GetFont();

		//ボタン説明
		m_TextButton1.text = MasterData.TextResources.GetByKey("TUTORIAL_DIALOG_BUTTON1");
		m_TextButton1.font = Singleton<ResourceManager>.Instance.GetFont();

		m_TextButton2.text = MasterData.TextResources.GetByKey("TUTORIAL_DIALOG_BUTTON2");
		m_TextButton2.font = Singleton<ResourceManager>.Instance.GetFont();

		//テキストやボタンの場所変更
		m_Message.transform.localPosition = new Vector3(0.0f, -45.0f, 0.0f);
		// The two buttons are stacked 130 units apart below the message.
		m_Button1.transform.localPosition = new Vector3(0.0f, -260.0f, 0.0f);
		m_Button2.transform.localPosition = new Vector3(0.0f, -390.0f, 0.0f);

		//描画するボタンに差取替
		m_Button1.SetActive(true);
		m_Button2.SetActive(true);
		m_ShowAdButton.SetActive(false);
		m_ShopButton.SetActive(false);
		m_ButtonClose.SetActive(false);

		m_CallbackButton1 = callbackButton1;
		// The second button has no callback of its own: callbackButton2 is stored as the close
		// callback, and OnClickButton2 forwards to OnClickCloseButton, so button 2 and the back
		// key both run it and play the close sound.
		m_CallbackButtonClose = callbackButton2;
	}

	//1ボタンダイアログ表示
	public void ShowOneButtonDialog(string message, Action callbackButton1, Action callbackButtonClose)
	{
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			OnClickCloseButton();
		});

		Show();
		//メッセージ
		m_Message.text = message;
		m_Message.font = Singleton<ResourceManager>.Instance.GetFont();

		//ボタン説明
		m_TextButton1.text = MasterData.TextResources.GetByKey("COMMON_BUTTON_OK");
		m_TextButton1.font = Singleton<ResourceManager>.Instance.GetEnglishFont();

		//テキストやボタンの場所変更
		m_Message.transform.localPosition = new Vector3(0.0f, -100.0f, 0.0f);
		m_Button1.transform.localPosition = new Vector3(0.0f, -370.0f, 0.0f);

		//描画するボタンに差取替
		m_Button1.SetActive(true);
		m_Button2.SetActive(false);
		m_ShowAdButton.SetActive(false);
		m_ShopButton.SetActive(false);
		// The close button is shown here; it and the back key run callbackButtonClose, while
		// button 1 runs callbackButton1.
		m_ButtonClose.SetActive(true);

		//ボタンが押されたときのコールバック
		m_CallbackButton1 = callbackButton1;
		m_CallbackButtonClose = callbackButtonClose;
	}

	//1ボタンダイアログ表示
	public void ShowOneButtonDialogForAd(string message, Action callbackButton1, Action callbackButtonClose)
	{
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			OnClickCloseButton();
		});

		Show();
		//メッセージ
		m_Message.text = message;
		m_Message.font = Singleton<ResourceManager>.Instance.GetFont();

		//ボタン説明
		m_TextButton1.text = MasterData.TextResources.GetByKey("COMMON_BUTTON_OK");
		m_TextButton1.font = Singleton<ResourceManager>.Instance.GetEnglishFont();

		//テキストやボタンの場所変更
		m_Message.transform.localPosition = new Vector3(0.0f, -100.0f, 0.0f);
		// The ad button takes button 1's place; callbackButton1 is still stored in
		// m_CallbackButton1, as in the plain one-button layout.
		m_ShowAdButton.transform.localPosition = new Vector3(0.0f, -380.0f, 0.0f);

		//描画するボタンに差取替
		m_Button1.SetActive(false);
		m_Button2.SetActive(false);
		m_ShowAdButton.SetActive(true);
		m_ShopButton.SetActive(false);
		m_ButtonClose.SetActive(true);

		//ボタンが押されたときのコールバック
		m_CallbackButton1 = callbackButton1;
		m_CallbackButtonClose = callbackButtonClose;
	}

	/// <summary>
	/// ショップダイアログを表示
	/// </summary>
	public void ShowNotEnoughJewelShopDialog(Action callbackButton1, Action callbackButton2)
	{
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			OnClickCloseButton();
		});
		// Only the message is moved; the shop and close buttons keep their current positions.
		// callbackButton1 is stored for button 1 and callbackButton2 as the close callback.
		Show();
		//メッセージ
		m_Message.text = MasterData.TextResources.GetByKey("GO_TO_SHOP_MESSAGE");
		m_Message.font = Singleton<ResourceManager>.Instance.GetFont();

		//ボタン説明
		m_TextShopButton.text = MasterData.TextResources.GetByKey("GO_TO_SHOP_YES_BUTTON");
		m_TextShopButton.font = Singleton<ResourceManager>.Instance.GetFont();

		//テキストやボタンの場所変更
		m_Message.transform.localPosition = new Vector3(0.0f, -70.0f, 0.0f);

		//描画するボタンに差取替
		m_Button1.SetActive(false);
		m_Button2.SetActive(false);
		m_ShowAdButton.SetActive(false);
		m_ShopButton.SetActive(true);
		m_ButtonClose.SetActive(true);

		//ボタンが押されたときのコールバック
		m_CallbackButton1 = callbackButton1;
		m_CallbackButtonClose = callbackButton2;
	}
	
	//1ボタンダイアログ表示
	public void ShowOneButtonDialog(string message, Action callbackButton1)
	{
		// With no close button in this layout, the back key runs OnClickButton1, so it confirms
		// the same way as the OK button.
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			OnClickButton1();
		});

		Show();
		//メッセージ
		m_Message.text = message;
		m_Message.font = Singleton<ResourceManager>.Instance.GetFont();

		//ボタン説明
		m_TextButton1.text = MasterData.TextResources.GetByKey("COMMON_BUTTON_OK");
		m_TextButton1.font = Singleton<ResourceManager>.Instance.GetEnglishFont();

		//テキストやボタンの場所変更
		m_Message.transform.localPosition = new Vector3(0.0f, -100.0f, 0.0f);
		m_Button1.transform.localPosition = new Vector3(0.0f, -370.0f, 0.0f);

		//描画するボタンに差取替
		m_Button1.SetActive(true);
		m_Button2.SetActive(false);
		m_ShowAdButton.SetActive(false);
		m_ShopButton.SetActive(false);
		m_ButtonClose.SetActive(false);

		//ボタンが押されたときのコールバック
		m_CallbackButton1 = callbackButton1;
	}

	public void ShowNetworkError(Action callbackOk)
	{
		// The label set here is on this instance, while the dialog itself is shown by the
		// MessageDialogViewController held by DialogManager. Its two-argument ShowOneButtonDialog
		// sets the same OK label there and stores callbackOk.
		m_TextButton1.text = MasterData.TextResources.GetByKey("COMMON_BUTTON_OK");
		m_TextButton1.font = Singleton<ResourceManager>.Instance.GetEnglishFont();

		var text = MasterData.TextResources.GetByKey("NETWORK_NOTREACHABLE");
		Singleton<DialogManager>.Instance.MessageDialogViewController.ShowOneButtonDialog(text, callbackOk);
	}

	public void OnClickButton1()
	{
		// The back-key callback is popped first so the handler pushed by the Show method does not
		// outlive the dialog. The stored callback runs last, after the dialog is hidden.
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON);
		m_Dialog.Hide();
		if(m_CallbackButton1==null)return;
		m_CallbackButton1();
	}

	public void OnClickButton2()
	{
	  OnClickCloseButton();
	}

	public void OnClickCloseButton()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_2_CLICK_CLOSE);
		m_Dialog.Hide();
		if(m_CallbackButtonClose==null)return;
		m_CallbackButtonClose();
	}

  public void OnClickSimpleDialogOKButton()
  {
    Singleton<GameSystem>.Instance.PopBackKeyCallback();
    Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON);
    // Hides only the simple dialog; the main dialog is left as it is.
    m_SimpleDialog.Hide();

    if ( m_CallbackSimpleDialogButton == null ) return;

    m_CallbackSimpleDialogButton();
  }
}
