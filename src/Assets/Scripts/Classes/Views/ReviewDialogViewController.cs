/*
 * Runs the review request dialog. Show fills the labels from text resources, maps the back key to
 * the later button, opens the dialog and counts the showing. Each of the three button handlers
 * pops that back-key callback, plays a sound, hides the dialog and records a tracking event tagged
 * with the current show count. The review button also saves today's date and opens the store page;
 * the mail button opens the device's mail app.
 */
using UnityEngine;
using Util;
using Define;
using UnityEngine.UI;

public class ReviewDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_Dialog = null;
	[SerializeField]
	private GameObject m_ButtonYes = null;
	[SerializeField]
	private GameObject m_ButtonNo = null;
	[SerializeField]
	private Text m_MessageText = null;
	[SerializeField]
	private Text m_ReviewButtonText = null;
	[SerializeField]
	private Text m_NoReviewButtonText = null;
	[SerializeField]
	private Text m_LaterButtonText = null;

	/// <summary>
	/// Each label takes its text by key and its font from ResourceManager.
	/// </summary>
	private void SetTexts()
	{
		// メッセージ
		m_MessageText.text = MasterData.TextResources.GetByKey("REVIEW_DIALOG_MESSAGE");
		m_MessageText.font = Singleton<ResourceManager>.Instance.GetFont();

		// レビューを書くボタン
		m_ReviewButtonText.text = MasterData.TextResources.GetByKey("REVIEW_BUTTON_LABEL");
		m_ReviewButtonText.font = Singleton<ResourceManager>.Instance.GetFont();

		// レビューを書かないボタン
		m_NoReviewButtonText.text = MasterData.TextResources.GetByKey("NO_REVIEW_BUTTON_LABEL");
		m_NoReviewButtonText.font = Singleton<ResourceManager>.Instance.GetFont();

		// あとでボタン
		m_LaterButtonText.text = MasterData.TextResources.GetByKey("REVIEW_LATER");
		m_LaterButtonText.font = Singleton<ResourceManager>.Instance.GetFont();
	}

	public void Show()
	{
		// Pressing back acts like the later button; every handler pops this callback, so each Show
		// is matched by one pop.
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			this.OnClickAfterButton();
		});

		SetTexts();

		m_Dialog.Show(null);

		// Incremented after showing, so the tracking label reads view_1 for the first showing.
		Singleton<GameSystem>.Instance.GetUserData().ShowReviewCount++;
	}

	string MyEscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}

	public void OnClickReviewButton()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		// SE再生
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);

		m_Dialog.Hide();

		// 確認日と同じ日付のDateTimeを作成する
		var now     = System.DateTime.Now;
		// Keeps only the date; for example, 15:30 on a day is stored as midnight of that day.
		var clearbonusDateTime = new System.DateTime(now.Year, now.Month, now.Day);

		// UserInfoに保存する
		Singleton<GameSystem>.Instance.GetUserData().ReviewedTime = clearbonusDateTime.Ticks;
		// Saved before the external browser opens.
		Singleton<GameSystem>.Instance.SaveData();

		// 外部ブラウザでGooglePlayへとぶ
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.puzzlegame");

		// タップジョイトラッキング
		var stage = string.Format("view_{0}",Singleton<GameSystem>.Instance.GetUserData().ShowReviewCount);
		Singleton<TapjoyManager>.Instance.Tracking("review", "review-total", stage, "confirm", 0);
	}

	public void OnClickMailButton()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		// SE再生
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);

		string stage = string.Format("view_{0}", Singleton<GameSystem>.Instance.GetUserData().ShowReviewCount);
		// Recorded as refuse before the mail app opens.
		Singleton<TapjoyManager>.Instance.Tracking("review", "review-total", stage, "refuse", 0);
		m_Dialog.Hide();
		// 宛先メールアドレス
		var email = "support@studio.example";
		// 件名
		var subject = MyEscapeURL(string.Empty);
		// 本文
		var body = MyEscapeURL(string.Empty);
		// 外部メーラー起動
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	public void OnClickAfterButton()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();

		// SE再生
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_2_CLICK_CLOSE, 0.5f);


		string stage = string.Format("view_{0}", Singleton<GameSystem>.Instance.GetUserData().ShowReviewCount);
		// Tagged later; back presses reach this handler too.
		Singleton<TapjoyManager>.Instance.Tracking("review", "review-total", stage, "later", 0);
		m_Dialog.Hide();
	}
}
