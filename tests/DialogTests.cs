using System;
using System.IO;
using MasterData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 8, 10-15: pause menu, message dialogs and the back key, tips, review, credits, options, language.
public class DialogTests : GameTest
{
	static bool Shown(object owner, string dialog = "m_Dialog") => Part<DialogComponent>(owner, dialog).gameObject.activeSelf;
	static bool On(object owner, string part) => Part<GameObject>(owner, part).activeSelf;
	static string Txt(object owner, string part) => Part<Text>(owner, part).text;

	// What the stand-in prints (OpenURL, web view) while act runs.
	static string Printed(Action act)
	{
		var old = Console.Out;
		var sw = new StringWriter();
		Console.SetOut(sw);
		// The console is restored in finally, so a throwing act cannot leave output captured.
		try { act(); }
		finally { Console.SetOut(old); }
		return sw.ToString();
	}

	// The saved files, read back as the next start does.
	static GameSystem Reloaded()
	{
		UnityEngine.Object.Destroy(Game.gameObject);
		return Game;
	}

	[Fact]
	public void PauseMenu_HelpReturnsToPause_ResumeHidesAndResumes()
	{
		var pause = Dialogs.PauseDialog;
		pause.Init(() => { });
		pause.Show();
		Assert.True(Shown(pause));
		Assert.Equal("Resume", Txt(pause, "m_ResumeText"));
		Tap(pause, "OnClickHelp");
		// Help replaces the pause dialog, and the back key on help brings pause back.
		Assert.False(Shown(pause));
		Assert.True(Shown(Dialogs.HelpDialogViewController));
		Back();
		Assert.False(Shown(Dialogs.HelpDialogViewController));
		Assert.True(Shown(pause));
		// timeScale is set to 0 to check that Resume puts it back to 1.
		Time.timeScale = 0f;
		Tap(pause, "OnClickResume");
		Assert.False(pause.IsShow());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseQuit_SavesRecord_QuitsOnlyAfterSavedDataOk()
	{
		int quits = 0;
		var pause = Dialogs.PauseDialog;
		var msg = Dialogs.MessageDialogViewController;
		pause.Init(() => quits++);
		pause.Show();
		Game.GetGameRecordData().Score = 123;
		Tap(pause, "OnClickQuit");
		Assert.False(Shown(pause));
		Assert.True(Shown(msg, "m_SimpleDialog"));
		Assert.Equal("Your data is saved. (LOAD)", Txt(msg, "m_SimpleDialogMessage"));
		// Quit waits for the saved-data message to be confirmed.
		Assert.Equal(0, quits);
		Tap(msg, "OnClickSimpleDialogOKButton");
		Assert.Equal(1, quits);
		Assert.False(Shown(msg, "m_SimpleDialog"));
		// The record is read back after a reload, so Quit saved it.
		Assert.Equal(123, Reloaded().GetGameRecordData().Score);
	}

	[Fact]
	public void MessageDialogs_ShowTheirButtons_AndCallTheirCallbacks()
	{
		var msg = Dialogs.MessageDialogViewController;
		string got = "";
		msg.ShowOneButtonDialog("Hi", () => got += "1", () => got += "x");
		Assert.Equal("Hi", Txt(msg, "m_Message"));
		Assert.True(On(msg, "m_Button1") && On(msg, "m_ButtonClose") && !On(msg, "m_Button2"));
		Tap(msg, "OnClickButton1");
		Assert.False(Shown(msg));
		msg.ShowDialogForTutorial(() => got += "T", () => got += "t");
		Assert.True(On(msg, "m_Button2") && !On(msg, "m_ButtonClose"));
		Tap(msg, "OnClickButton2");
		msg.ShowOneButtonDialogForAd("Ad", () => got += "A", () => got += "a");
		Assert.True(On(msg, "m_ShowAdButton") && !On(msg, "m_Button1"));
		Tap(msg, "OnClickButton1");
		msg.ShowNotEnoughJewelShopDialog(() => got += "S", () => got += "s");
		Assert.True(On(msg, "m_ShopButton"));
		Assert.Equal("Shop", Txt(msg, "m_TextShopButton"));
		Back();
		msg.ShowNetworkError(() => got += "N");
		Assert.Equal("Cannot connect to the network.", Txt(msg, "m_Message"));
		Assert.True(On(msg, "m_Button1") && !On(msg, "m_ButtonClose"));
		Back();
		// Expected order: button 1 on the one-button dialog, button 2 on the tutorial dialog,
		// button 1 on the ad dialog, back on the shop dialog (its close callback, "s"), then back
		// on the network error (its only callback, "N").
		Assert.Equal("1tAsN", got);
		Assert.False(Shown(msg));
	}

	[Fact]
	public void BackKey_CallsTheNewestCallbackFirst()
	{
		string got = "";
		Dialogs.MessageDialogViewController.ShowOneButtonDialog("Hi", () => got += "ok", () => got += "close");
		Dialogs.CreditDialog.Show();
		// The newest entry (credits) takes the first back key; the message dialog is untouched.
		Back();
		Assert.False(Shown(Dialogs.CreditDialog));
		Assert.Equal("", got);
		Back();
		Assert.Equal("close", got);
		// The close callback has been used up, so a third back key adds nothing.
		Back();
		Assert.Equal("close", got);
	}

	[Fact]
	public void Tips_ShowTutorialAndNpc_BlinkInTutorial_OkCallsBack()
	{
		var tip = Dialogs.TipDialog;
		var image = Part<Image>(tip, "m_TipImage");
		var npc = Part<NpcCharacterAnimation>(tip, "m_TipNpcAnimation").gameObject;
		var car = Part<NpcVehicleAnimation>(tip, "m_TipNpcVehicleAnimation").gameObject;
		tip.ShowTutorial(1);
		// Tutorial 1 shows the NPC; tutorial 2 shows an image with a finger.
		Assert.True(npc.activeSelf && !image.gameObject.activeSelf);
		Assert.Equal("Enemies come from the left. Stop them!", Txt(tip, "m_TipDescription"));
		tip.ShowTutorial(2);
		Assert.True(!npc.activeSelf && image.gameObject.activeSelf && Part<Image>(tip, "m_FingerImage").gameObject.activeSelf);
		Assert.Equal("gimic_101", image.sprite.name);
		World.RunFrames(30);
		// Outside tutorial mode the image stays fully opaque.
		Assert.Equal(1f, image.color.a);
		Game.IsTutorial = true;
		World.RunFrames(30);
		// In tutorial mode the alpha blinks, so after 30 frames it lies between the two ends.
		Assert.InRange(image.color.a, 0.1f, 0.9f);
		tip.ShowNpc(2, 3);
		Assert.True(npc.activeSelf && car.activeSelf && !image.gameObject.activeSelf);
		Assert.Equal("Rides a balloon. Flies over pits!", Txt(tip, "m_TipDescription"));
		// With a first argument of 0 the vehicle is hidden.
		tip.ShowNpc(0, 1001);
		Assert.False(car.activeSelf);
		Assert.Equal("A rare merchant. Brings items.", Txt(tip, "m_TipDescription"));
		int oks = 0;
		tip.SetCallback(() => oks++);
		Tap(tip, "OnClickOkButton");
		Assert.Equal(1, oks);
		Assert.False(Shown(tip, "m_TipDialog"));
	}

	[Fact]
	public void Review_CountsViews_ReviewOpensStoreAndSavesDay_MailAndLater()
	{
		var review = Dialogs.ReviewDialogViewController;
		Dialogs.CreditDialog.Show(); // below it
		review.Show();
		Assert.Equal("Review", Txt(review, "m_ReviewButtonText"));
		string url = Printed(() => Tap(review, "OnClickReviewButton"));
		Assert.Contains("OpenURL " + Game.GetPublicUrl(), url);
		Assert.False(Shown(review));
		review.Show();
		Assert.Contains("OpenURL mailto:support@studio.example", Printed(() => Tap(review, "OnClickMailButton")));
		review.Show();
		// Every Show is counted, including the one left open here.
		Assert.Equal(3, Game.GetUserData().ShowReviewCount);
		Back();
		Assert.False(Shown(review));
		// Review and mail removed their back-key entries, so this back key reaches the credits
		// below.
		Back(); // review and mail took their back keys off
		Assert.False(Shown(Dialogs.CreditDialog));
		// The day the review was given is saved as today's ticks.
		Assert.Equal(DateTime.Today.Ticks, Reloaded().GetUserData().ReviewedTime);
	}

	[Fact]
	public void Credits_ShowAndClose()
	{
		var credit = Dialogs.CreditDialog;
		credit.Show();
		Assert.True(Shown(credit));
		Tap(credit, "OnClickCloseButton");
		Assert.False(Shown(credit));
	}

	[Fact]
	public void Options_SlideInAndOut_HowToPlay_Language_Credits_Privacy()
	{
		var opt = new GameObject("opt").AddComponent<TopOptionViewController>();
		int stage = 0, hides = 0;
		opt.Show(id => stage = id, () => hides++);
		// The options view starts off screen at y = -1200 and slides to zero within 20 frames.
		Assert.Equal(-1200f, opt.transform.localPosition.y);
		World.RunFrames(20);
		Assert.Equal(Vector3.zero, opt.transform.localPosition);
		Assert.Equal("Sound", Txt(opt, "m_SoundButtonText"));
		Tap(opt, "OnClickHowToPlay");
		// How to play starts stage 9001 and sets tutorial mode.
		Assert.Equal(9001, stage);
		Assert.True(Game.IsTutorial);
		Tap(opt, "OnClickChangeLanguage");
		Assert.True(Shown(Dialogs.ChangeLanguageDialog));
		Tap(Dialogs.ChangeLanguageDialog, "OnClickLanguage", "jp");
		// Changing language updates the open options texts at once.
		Assert.Equal("サウンド", Txt(opt, "m_SoundButtonText"));
		Tap(opt, "OnClickCredit");
		Assert.True(Shown(Dialogs.CreditDialog));
		Back();
		// The web view adds no back-key entry, so the next back key hides the options.
		Assert.Contains("privacy", Printed(() => Tap(opt, "OnClickPrivacyPolicy")));
		Back();
		Assert.Equal(1, hides);
		World.RunFrames(20);
		// After the slide out, the view is deactivated and back at -1200.
		Assert.False(opt.gameObject.activeSelf);
		Assert.Equal(-1200f, opt.transform.localPosition.y);
	}

	[Fact]
	public void OptionsSound_FlipsSavesAndMutes()
	{
		var opt = new GameObject("opt").AddComponent<TopOptionViewController>();
		var bgm = Part<AudioSource>(Singleton<SoundManager>.Instance, "m_BgmSource");
		opt.Show(null, null);
		Assert.False(bgm.mute);
		Tap(opt, "OnClickSoundButton");
		Assert.True(bgm.mute);
		Assert.True(Part<Image>(opt, "m_SoundOffImage").gameObject.activeSelf);
		Assert.False(Part<Image>(opt, "m_SoundOnImage").gameObject.activeSelf);
		// Sound off is saved as 0 and on as 1.
		Assert.Equal(0, Reloaded().GetUserData().SoundSetting);
		Tap(opt, "OnClickSoundButton");
		Assert.False(bgm.mute);
		Assert.Equal(1, Reloaded().GetUserData().SoundSetting);
	}

	[Fact]
	public void Language_TextsFollowTheSetting_UnknownGivesKey()
	{
		Assert.Equal("Sound", TextResources.GetByKey("OPTION_SOUND"));
		Dialogs.ChangeLanguageDialog.Show();
		Tap(Dialogs.ChangeLanguageDialog, "OnClickLanguage", "jp");
		Assert.False(Shown(Dialogs.ChangeLanguageDialog));
		Assert.Equal("jp", Reloaded().GetUserData().LanguageSetting);
		Dialogs.PauseDialog.Show();
		Assert.Equal("再開", Txt(Dialogs.PauseDialog, "m_ResumeText"));
		Assert.Equal("NO_SUCH_KEY", TextResources.GetByKey("NO_SUCH_KEY"));
		Game.GetUserData().LanguageSetting = "fr";
		// A language with no texts gives the key itself, even for a known key.
		Assert.Equal("OPTION_SOUND", TextResources.GetByKey("OPTION_SOUND"));
	}
}
