using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 5, 6, 7, 9: login bonus, free jewel box, achievement bonus box, continue.
public class BonusTests : GameTest
{
	/// <summary>
	/// Looks up the named Text part of a dialog or view.
	/// </summary>
	static string Txt(object o, string f) => Part<Text>(o, f).text;
	static bool On(object o, string f) => Part<GameObject>(o, f).activeSelf;
	/// <summary>
	/// Most dialogs keep their DialogComponent in m_Dialog; the continue dialog keeps it in
	/// m_DialogComponent, so pass that name there.
	/// </summary>
	static bool Shown(object d, string f = "m_Dialog") => Part<DialogComponent>(d, f).gameObject.activeSelf;
	// The ad service's report to the dialog (2 playing, 3 finished, 5 closed, 0 not prepared, 4 failed)
	static void Ad(object d, int status) => Tap(d, "MovieRewardCallback", new ArrayList { status, "app", "net" });

	[Fact]
	public void LoginBonus_AdAddsAndSavesJewels_CloseCallsBack_WebGLOk()
	{
		var d = Dialogs.LoginBonusBoxDialog; bool? got = null;
		d.Show(b => got = b);
		// Before the ad, the button offers double ("x2") and the close button is still available.
		Assert.Equal(("x2", true, true), (Txt(d, "m_ButtonText"), On(d, "m_CloseButton"), Shown(d)));
		// Online, OK plays the ad. The ad stub sends start, finish and close at once, so the
		// reward of 5 jewels is already given when this call returns, while the callback still
		// waits for the second OK.
		Tap(d, "OnClickOkButton");
		Assert.Equal((5, "OK", false, false), (Game.GetJewel(), Txt(d, "m_ButtonText"), On(d, "m_CloseButton"), got.HasValue));
		Application.internetReachability = NetworkReachability.NotReachable;	// offline after the reward: OK still closes
		Tap(d, "OnClickOkButton");
		Assert.Equal((true, false), (got == true, Shown(d)));
		// The jewels survive the reset, so the reward was saved and not only held in memory.
		World.Reset();
		Assert.Equal(5, Game.GetJewel());
		d = Dialogs.LoginBonusBoxDialog;
		d.Show(b => got = b);
		// Closing without the ad calls back with false and gives no jewels.
		Tap(d, "OnClickCloseButton");
		Assert.Equal((false, false, 5), (got.Value, Shown(d), Game.GetJewel()));
		got = null;
		// The WebGL path has no ad: it shows the x5 message with OK only and no close button.
		d.ShowForWebGL(b => got = b);
		Assert.Equal(("x5", "OK", false), (Txt(d, "m_MessageText"), Txt(d, "m_ButtonText"), On(d, "m_CloseButton")));
		Tap(d, "OnClickOkButton");
		Assert.Equal((true, false), (got == true, Shown(d)));
		got = null;
		Back(); // closed: the back key does nothing more
		Assert.Null(got);
	}

	[Fact]
	public void FreeJewelBox_PickAdOkCallsBackWithJewels_CloseCancels_Immediate()
	{
		var d = Dialogs.FreeJewelBoxDialog; int got = -1; bool cancel = false;
		d.Show(j => got = j, () => cancel = true);
		// The prompt is checked three frames after Show.
		World.RunFrames(3);
		Assert.Equal(("Pick a box.", true), (Txt(d, "m_MessageText"), Shown(d)));
		Tap(d, "OnClickBox2");
		var boxes = Part<Button[]>(d, "m_BoxButtons");
		// Picking a box disables the other boxes and shows that box's sprite (box 2 uses index 1).
		Assert.Equal((false, true, "m_BoxSprites[1]"), (boxes[0].interactable, boxes[1].interactable, Part<Image[]>(d, "m_BoxImages")[1].sprite.name));
		int bonus = Part<int>(d, "m_BonusNum");
		// The OK button shows the multiplier as bonus / 100, e.g. 150 shows "X1.5".
		Assert.Equal(string.Format("X{0}", bonus / 100f), Txt(d, "m_OkButtonText"));
		Tap(d, "OnClickOkButton");
		// The reward is 10 * bonus / 100 in integer math, e.g. 150 gives 15 and 200 gives 20.
		// Multiplying first keeps 150 from rounding down to 10.
		Assert.Equal(("You got jewels!", "X" + 10 * bonus / 100, "OK"), (Txt(d, "m_MessageText"), Txt(d, "m_GetJewelText"), Txt(d, "m_OkButtonText")));
		Tap(d, "OnClickOkButton");
		Assert.Equal((10 * bonus / 100, false, false), (got, cancel, Shown(d)));
		got = -1;
		d.Show(j => got = j, () => cancel = true);
		Tap(d, "OnClickCloseButton");
		Assert.Equal((-1, true, false), (got, cancel, Shown(d)));
		// The bonus is random, so an unlucky pick (100) is closed and retried until a lucky one
		// comes up.
		do	// a lucky box, then the ad: the back key takes the shown jewels as OK does
		{
			d.Show(j => got = j, null);
			Tap(d, "OnClickBox1");
			bonus = Part<int>(d, "m_BonusNum");
			if (bonus == 100) Tap(d, "OnClickCloseButton");
		} while (bonus == 100);
		Tap(d, "OnClickOkButton");
		Back();
		Assert.Equal((10 * bonus / 100, false), (got, Shown(d)));
		// Giving a fixed amount skips the boxes and the close button; only OK remains.
		d.ShowImmediatelyGetJewel(25, j => got = j);
		Assert.Equal(("X25", false, false), (Txt(d, "m_GetJewelText"), On(d, "m_BoxesParent"), On(d, "m_CloseButtonParent")));
		Tap(d, "OnClickOkButton");
		Assert.Equal((25, false), (got, Shown(d)));
	}

	[Fact]
	public void FreeJewelBox_BonusFollowsDefinedWeights_LuckyOnlyAboveValue1()
	{
		var d = Dialogs.FreeJewelBoxDialog;
		var n = new Dictionary<int, int> { [100] = 0, [150] = 0, [200] = 0 };
		// Any bonus other than 100, 150 or 200 throws in n[b]++ and fails the test.
		for (int i = 0; i < 1000; i++)
		{
			d.Show(null, null);
			Tap(d, "OnClickBox1");
			int b = Part<int>(d, "m_BonusNum");
			n[b]++;
			bool lucky = b > 100;
			Assert.Equal((lucky, lucky, lucky ? "m_BackGroundSprites[1]" : "m_BackGroundSprites[0]"),
				(Txt(d, "m_MessageText").StartsWith("Lucky!"), On(d, "m_EffectParent"), Part<Image>(d, "m_BackGround").sprite.name));
			Tap(d, "OnClickCloseButton");
		}
		// weights 70 / 20 / 10 (game_defines), more than 4 sigma of room
		Assert.InRange(n[100], 640, 760);
		Assert.InRange(n[150], 140, 260);
		Assert.InRange(n[200], 55, 145);
	}

	[Fact]
	public void BonusBox_SavedBonusesOpenOldestFirst_OkGivesJewelOrUnlockAndRemoves()
	{
		var top = Views.TopBonusBoxViewController;
		Assert.False(On(top, "m_BoxObject"));
		// Two bonuses are saved, and the reset checks that both were written out.
		top.SetAchievementBonusBox("achievement_1");
		top.SetAchievementBonusBox("achievement_49");
		World.Reset();
		top = Views.TopBonusBoxViewController;
		Assert.Equal(("2", true), (Txt(top, "m_CountText"), On(top, "m_BoxObject")));
		var d = Dialogs.AchievementBonusBoxDialog;
		// The oldest one opens first: achievement_1 gives 5 jewels.
		Tap(top, "OnClickBox");
		Assert.Equal(("Finish the tutorial.", "You got 5 jewels!", true), (Txt(d, "m_DescriptionText"), Txt(d, "m_MessageText"), Shown(d)));
		Tap(d, "OnClickOkButton");
		Back(); // closed: no second reward
		Assert.Equal((5, "1", false), (Game.GetJewel(), Txt(top, "m_CountText"), Shown(d)));
		Tap(top, "OnClickBox");
		// achievement_49 unlocks a gimic, so the jewel count stays at 5.
		Assert.Equal("A new gimic is unlocked!", Txt(d, "m_MessageText"));
		Tap(d, "OnClickOkButton");
		Assert.Equal((5, false), (Game.GetJewel(), On(top, "m_BoxObject")));
		World.Reset();
		// Each OK removes its bonus from the saved list, so nothing is left after the reset.
		Assert.Equal((5, 0), (Game.GetJewel(), Game.GetUserData().BonusDatas.Count));
	}

	[Fact]
	public void Continue_ShowsJewelsAndNewRecord_NoShowsResult_YesSpendsCountsSaves()
	{
		Game.AddJewel(25);
		Game.GetGameRecordData().Score = 120;
		var d = Dialogs.ContinueDialog; int yes = 0, no = 0;
		d.Show(() => yes++, () => no++);
		// With 25 jewels and a cost of 10, Yes is affordable, so the ad button stays hidden.
		Assert.Equal(("25", "10", "120", false), (Txt(d, "m_TextOwnJewelCount"), Txt(d, "m_TextContinueJewelCount"), Txt(d, "m_Score"), On(d, "m_AdButton")));
		var rec = Part<Image>(d, "m_NewRecord");
		Assert.True(rec.gameObject.activeSelf);
		World.RunFrames(1);
		// The new-record badge switches sprites over frames: index 0 after one frame, index 1 by
		// the seventh.
		Assert.Equal("m_NewRecordSprites[0]", rec.sprite.name);
		World.RunFrames(6);
		Assert.Equal("m_NewRecordSprites[1]", rec.sprite.name);
		// timeScale is set to 0 to check that No puts it back to 1.
		Time.timeScale = 0f;
		Tap(d, "OnClickNoButton");
		var result = Views.ResultViewController;
		// No does not call its callback yet; it is called only on Quit from the result view.
		Assert.Equal((true, false, 1f, 0), (result.gameObject.activeSelf, Shown(d, "m_DialogComponent"), Time.timeScale, no));
		Tap(result, "OnClickQuit");
		Assert.Equal((1, 0), (no, yes));
		d.Show(() => yes++, () => no++);
		// The same score shown a second time is not a new record.
		Assert.False(rec.gameObject.activeSelf);
		Tap(d, "OnClickYesButton");
		// Yes spends the cost: 25 - 10 = 15 jewels, and one continue is counted.
		Assert.Equal((1, 15, 1, false), (yes, Game.GetJewel(), Game.GetGameRecordData().ContinueTotalCount, Shown(d, "m_DialogComponent")));
		World.Reset();
		Assert.Equal((15, 1), (Game.GetJewel(), Game.GetGameRecordData().ContinueTotalCount));
	}

	[Fact]
	public void Continue_TooFewJewels_YesDoesNotSpend_AdButtonWithLimitContinues()
	{
		// 5 jewels is below the cost of 10, so Yes must not spend jewels or close the dialog.
		Game.AddJewel(5);
		var r = Game.GetGameRecordData();
		r.ContinueShowAdCount = 1;
		var d = Dialogs.ContinueDialog; int yes = 0;
		d.Show(() => yes++, null);
		// With one ad already watched, the message says 2 are left.
		Assert.Equal((true, "Watch an ad to continue for free. (2 left)"), (On(d, "m_AdButton"), Txt(d, "m_Message")));
		Tap(d, "OnClickYesButton");
		Assert.Equal((5, 0, 0, true), (Game.GetJewel(), yes, r.ContinueTotalCount, Shown(d, "m_DialogComponent")));
		Tap(d, "OnClickADShowButton");
		Assert.Equal((5, 1, 1, 2, false), (Game.GetJewel(), yes, r.ContinueTotalCount, r.ContinueShowAdCount, Shown(d, "m_DialogComponent")));
	}

	// The three dialogs with an ad button, each waiting on its ad (a box picked)
	static (LoginBonusBoxDialogViewController, FreeJewelBonusBoxDialogViewController, ContinueDialogViewController) OpenAdDialogs(Action continueYes)
	{
		Dialogs.LoginBonusBoxDialog.Show(null);
		Dialogs.FreeJewelBoxDialog.Show(null, null);
		Tap(Dialogs.FreeJewelBoxDialog, "OnClickBox1");
		Dialogs.ContinueDialog.Show(continueYes, null);
		return (Dialogs.LoginBonusBoxDialog, Dialogs.FreeJewelBoxDialog, Dialogs.ContinueDialog);
	}

	[Fact]
	public void AdPaths_RewardOnlyWhenTheAdCloses()
	{
		int yes = 0;
		var (login, box, cont) = OpenAdDialogs(() => yes++);
		var all = new object[] { login, box, cont };
		// Statuses 1, 2 and 3 (prepared, started, finished) must not reward anything.
		foreach (var d in all) { Ad(d, 1); Ad(d, 2); Ad(d, 3); }
		Assert.Equal((0, 0, false), (Game.GetJewel(), yes, Txt(box, "m_OkButtonText") == "OK"));
		foreach (var d in all) Ad(d, 5);
		// Only the close report rewards: 5 jewels from login, Yes called once by continue, and the
		// free box moving to its OK step.
		Assert.Equal((5, 1, true), (Game.GetJewel(), yes, Txt(box, "m_OkButtonText") == "OK"));
	}

	[Fact]
	public void AdPaths_OfflineOrAdFailure_ShowNetworkErrorAndNoReward()
	{
		int yes = 0;
		var (login, box, cont) = OpenAdDialogs(() => yes++);
		var m = Dialogs.MessageDialogViewController;
		void NetError(Action act)
		{
			act();
			Assert.Equal((true, "Cannot connect to the network."), (Shown(m), Txt(m, "m_Message")));
			Tap(m, "OnClickButton1");
			Assert.False(Shown(m));
		}
		Application.internetReachability = NetworkReachability.NotReachable;
		try
		{
			NetError(() => Tap(login, "OnClickOkButton"));
			NetError(() => Tap(box, "OnClickOkButton"));
			NetError(() => Tap(cont, "OnClickADShowButton"));
		}
		finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
		NetError(() => Ad(login, 0));
		NetError(() => Ad(box, 0));
		NetError(() => Ad(cont, 0));
		// Both "not prepared" (0) and "failed" (4) show the network error.
		NetError(() => Ad(cont, 4));
		// After errors the login and continue dialogs stay open for another try.
		Assert.Equal((0, 0, false, true, true), (Game.GetJewel(), yes, Txt(box, "m_OkButtonText") == "OK", Shown(login), Shown(cont, "m_DialogComponent")));
	}
}
