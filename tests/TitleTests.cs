/*
 * Exercises title-screen views and effects frame by frame, along with user records, the Debug
 * wrapper, IntVector2 and AchievementAPI. Components are created on bare GameObjects, driven by
 * World.RunFrames and key presses, and checked through their named fields. Share and platform
 * calls are checked by capturing console output with Printed. Persistence is checked by saving,
 * calling World.Reset and reading the data back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using Xunit;

// Jobs 16-19, 21, 25: records panel, rank badge, title NPC, effects, records, Debug, IntVector2, AchievementAPI.
public class TitleTests : GameTest
{
	/// <summary>
	/// The public URL expected in every share text and link.
	/// </summary>
	static string Url => Game.GetPublicUrl();
	/// <summary>
	/// Creates a new GameObject named after the type and adds the component to it.
	/// </summary>
	static T Load<T>() where T : MonoBehaviour => new GameObject(typeof(T).Name).AddComponent<T>();
	static string Txt(object o, string f) => Part<Text>(o, f).text;
	static bool On(Component c) => c.gameObject.activeSelf;

	// What the stand-ins print
	static string Printed(Action a)
	{
		// Console.Out is restored in finally, so a throwing action cannot leave output redirected.
		var old = Console.Out; var w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	[Fact]
	public void RecordsPanel_DashOrRecords_SlidesInAndOut_CloseAndBackKeyCallBack()
	{
		// Field names in display order, matching the expected text list further down.
		string[] f = { "m_MaxPlayCount", "m_MaxWave", "m_MaxWaveWithOutContinue", "m_MaxScore", "m_MaxScoreWithOutContinue", "m_MaxCombo", "m_MaxKillNpc" };
		var v = Load<TopPlayerRecordViewController>(); int hidden = 0;
		v.Show(() => hidden++);
		// With no records yet, every line ends in a dash.
		Assert.All(f, x => Assert.EndsWith(": -", Txt(v, x)));
		// Sharing before the slide-in finishes prints nothing.
		Assert.Equal("", Printed(v.OnClickShareButton)); // still sliding in
		// 20 frames are enough for the panel to slide in and reach the origin.
		World.RunFrames(20);
		Assert.Equal(Vector3.zero, v.transform.localPosition);
		Tap(v, "OnClickCloseButton");
		World.RunFrames(20);
		// Closing slides the panel out, hides it and calls the callback once.
		Assert.Equal((1, false), (hidden, On(v)));
		var r = Game.GetUserRecordData();
		// One of each record, to be read back in the same order as the field list.
		r.AddPlayCount(); r.SetMaxStage(3); r.SetMaxStageWithOutContinue(2); r.SetMaxScore(120); r.SetMaxScoreWithOutContinue(90); r.SetMaxCombo(7); r.AddKillNpc();
		v.Show(() => hidden++);
		Assert.Equal(new[] { "Plays: 1", "Best wave: 3", "Best wave (no continue): 2", "Best score: 120", "Best score (no continue): 90", "Best combo: 7", "Enemies defeated: 1" },
			f.Select(x => Txt(v, x)));
		// Escape acts like the close button, bringing the callback count to 2.
		World.PressKey(KeyCode.Escape);
		World.RunFrames(20);
		Assert.Equal((2, false), (hidden, On(v)));
	}

	[Fact]
	public void RecordsPanel_ShareWithOrWithoutNewRecordImage_FacebookAfterUpload_OfflineError()
	{
		var v = Load<TopPlayerRecordViewController>();
		// Show with no callback, then let the slide-in finish so sharing is accepted.
		v.Show(null); World.RunFrames(20);
		string s = Printed(v.OnClickShareButton);
		// With no new record, the share text is a fixed line plus the URL, with no image.
		Assert.Contains("Share: \"Stop the enemies with traps! #trapdagang\n" + Url + "\" url " + Url + "\n", s);
		Assert.Contains("Tapjoy: share share-total intent record", s);
		Assert.Contains("Facebook: share link " + Url + " \"\" \"Stop the enemies with traps!\" \n", Printed(v.OnClickFBButton));
		// A score of 500 together with a screenshot file switches the share text to the score and
		// adds the image path.
		Game.GetUserRecordData().SetMaxScore(500);
		Directory.CreateDirectory(DataPath);
		// A one-byte file is enough here: only its presence and its upload are checked.
		File.WriteAllBytes(Path.Combine(DataPath, "ScreenShotNewRecord.png"), new byte[] { 1 });
		v.Show(null); World.RunFrames(20);
		Assert.Contains("Share: \"I scored 500 points! #trapdagang\n" + Url + "\" url " + Url + " image " + DataPath + "/ScreenShotNewRecord.png", Printed(v.OnClickShareButton));
		s = Printed(v.OnClickFBButton);
		// The Facebook button uploads the screenshot under this key into DataPath/S3Bucket, shares
		// the image URL ending in the key, and hides the loading overlay afterwards.
		string key = Game.GetS3KeyNameNewRecord();
		Assert.True(File.Exists(Path.Combine(DataPath, "S3Bucket", key)));
		Assert.Contains("Facebook: share link " + Url + " \"I scored 500 points!\" \"Can you beat my score?\" " + Game.GetNewRecordImageUrl() + "\n", s);
		Assert.EndsWith("/" + key, Game.GetNewRecordImageUrl());
		Assert.False(Part<GameObject>(Singleton<LoadingManager>.Instance, "m_LoadingObject").activeSelf);
		File.Delete(Path.Combine(DataPath, "ScreenShotNewRecord.png")); // the upload fails: the link is shared alone
		Assert.Contains("Facebook: share link " + Url + " \"I scored 500 points!\" \"Can you beat my score?\" \n", Printed(v.OnClickFBButton));
		// Offline, Facebook sharing prints nothing and the network message appears instead.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.DoesNotContain("Facebook", Printed(v.OnClickFBButton));
		Assert.Equal("Cannot connect to the network.", Txt(Dialogs.MessageDialogViewController, "m_Message"));
	}

	[Fact]
	public void RankBadge_UpSameDown_SavedAndComparedAfterRestart()
	{
		var v = Load<TopRankViewController>();
		// A lower number is a better rank: 5 to 3 shows up and 3 to 7 shows down, while the first
		// rank and the repeated 3 share the same mark.
		foreach (var (rank, mark) in new[] { (5, "707070FF><"), (3, "↑"), (3, "707070FF><"), (7, "↓") })
		{
			v.SetRank(rank);
			Assert.Contains(mark, Txt(v, "m_RankText"));
			Assert.EndsWith("white>" + rank + "</color>", Txt(v, "m_RankText"));
		}
		// The last rank, 7, is saved; after a reset, rank 2 compares against it and shows up.
		World.Reset();
		Assert.Equal(7, Game.GetUserData().Ranking);
		v = Load<TopRankViewController>();
		v.SetRank(2);
		Assert.Equal((true, true), (Txt(v, "m_RankText").Contains("↑"), On(v)));
		// A rank of 0 hides the badge.
		v.SetRank(0);
		Assert.False(On(v));
	}

	[Fact]
	public void TitleNpc_WalksAndWrapsAround_PressShowsItsDescription_ReleaseHidesAndWalksOn()
	{
		var n = Load<TopNpcObject>(); n.Init(); n.StartWalk();
		var img = Part<Image>(Part<NpcCharacterAnimation>(n, "m_SpriteAnimation"), "m_Image");
		var desc = Part<Text>(Views.TopBackGroundViewController, "m_DescriptionText");
		float x = n.transform.localPosition.x; bool wrapped = false;
		// For up to 1200 frames, every frame must move the NPC and keep it within ±1100; a jump of
		// more than 10 units in one frame counts as the wrap.
		for (int i = 0; i < 1200 && !wrapped; i++)
		{
			World.RunFrames(1);
			float nx = n.transform.localPosition.x;
			Assert.True(Math.Abs(nx) <= 1100 && (i == 0 || nx != x));
			wrapped = Math.Abs(nx - x) > 10; x = nx;
		}
		Assert.True(wrapped);
		Assert.StartsWith("m_WalkSprites", img.sprite.name);
		for (int i = 0; i < 100; i++) // every NPC the title draws has a description
		{
			// Each press shows the master-data text for NPC_DESCRIPTION_ID_ plus the NPC id and
			// switches to the tip sprite; Init then picks the next NPC.
			n.OnPointerDown(null); World.RunFrames(2);
			string key = "NPC_DESCRIPTION_ID_" + Part<int>(n, "m_NpcId");
			Assert.Equal((true, MasterData.TextResources.GetByKey(key), "m_TipSprites[0]"), (On(desc), desc.text, img.sprite.name));
			// The shown text must differ from the key, so the lookup found real text.
			Assert.NotEqual(key, desc.text);
			n.Init();
		}
		x = n.transform.localPosition.x;
		// Releasing hides the description and the walk resumes.
		n.OnPointerUp(null); World.RunFrames(3);
		Assert.Equal((false, true), (On(desc), n.transform.localPosition.x != x));
	}

	[Fact]
	public void BuyItemFlight_ToGuardHeartOrSlot_ThenCallsBackAndHides()
	{
		var guard = Part<Image>(Views.MapGimicViewController, "m_AddGuardImage").transform;
		// The heart target is the image at index GetLife(), the first heart past the current
		// lives.
		var heart = Part<Image[]>(Views.LifeViewController, "m_HeartImages")[Game.GetLife()].transform;
		var slot = Views.GimicSelectViewController.GetGimicSelectObject(2).transform;
		// Distinct positions make each landing spot identifiable.
		guard.localPosition = new Vector3(100, 50, 0); heart.localPosition = new Vector3(200, 60, 0); slot.localPosition = new Vector3(300, 70, 0);
		var e = Load<BuyItemEffectObject>();
		// 203 flies to the guard, 302 to the heart, and 101 to selection slot 2, the same index
		// passed to StartAnimation.
		foreach (var (id, to) in new[] { (Define.GIMICSET.GIMIC_ID_203, guard), (Define.GIMICSET.GIMIC_ID_302, heart), (Define.GIMICSET.GIMIC_ID_101, slot) })
		{
			Vector3? at = null;
			// The end callback records where the effect is; after 80 frames that must be the
			// target, with the effect stopped and hidden.
			e.StartAnimation(null, Vector3.zero, id, 2, () => at = e.transform.position);
			Assert.True(e.IsAnimation());
			World.RunFrames(80);
			Assert.Equal((to.position, false, false), (at.Value, e.IsAnimation(), On(e)));
		}
	}

	[Fact]
	public void MissAndScorePopups_TakeAFreeOne_RiseAndHide()
	{
		var miss = Load<MissEffectViewController>(); miss.Init();
		var score = Load<ScoreEffectViewController>(); score.Init();
		// Each start takes a free object from these pools.
		var m = Part<MissEffectObject[]>(miss, "m_MissEffectObject"); var s = Part<ScoreEffectObject[]>(score, "m_ScoreEffectObject");
		var p = new Vector3(10, 10, 0);
		miss.StartAnimation(p); miss.StartAnimationForDestination(p);
		score.StartAnimation(50, p); score.StartAnimationForDestination(70, p);
		var flash = Part<Image>(miss, "m_FlashImage").gameObject;
		// Two miss starts use m[0] and m[1] and leave m[2] off; the miss start turns the flash on,
		// and each score popup shows its value.
		Assert.Equal((true, true, false, true, "50", "70"), (On(m[0]), On(m[1]), On(m[2]), flash.activeSelf, Txt(s[0], "m_ScoreText"), Txt(s[1], "m_ScoreText")));
		// The flash is gone by 14 frames while the scores are still running.
		World.RunFrames(14);
		Assert.Equal((false, false), (flash.activeSelf, score.IsFinished()));
		World.RunFrames(50);
		// From (10,10): the plain miss rises 30, the destination miss also moves 30 right, the
		// plain score rises 40, and the destination score moves 30 right and 60 up.
		Assert.Equal(new[] { new Vector3(10, 40, 0), new Vector3(40, 40, 0), new Vector3(10, 50, 0), new Vector3(40, 70, 0) },
			new Component[] { m[0], m[1], s[0], s[1] }.Select(c => c.transform.localPosition));
		Assert.True(score.IsFinished() && m.All(o => o.IsFinished()) && !m.Concat<Component>(s).Any(On));
	}

	[Fact]
	public void BombClockAllBombTwinkle_StepTheirFramesAndHide()
	{
		var b = Load<BombEffectObject>(); var c = Load<ClockEffectObject>(); var a = Load<AllBombEffectObject>(); var t = Load<TwinkleEffectObject>();
		b.Init(); c.Init(); a.Init();
		b.StartAnimation(Vector3.one); c.StartAnimation(Vector3.one); a.StartBomb();
		// After 8 frames the bomb shows frame 1 and the clock hand frame 2; bomb and clock finish
		// by 14 frames, while the all-bomb effect lasts until 30.
		World.RunFrames(8);
		Assert.Equal(("m_BombSprites[1]", "m_HandSprites[2]", true, true), (Part<Image>(b, "m_BombImage").sprite.name, Part<Image>(c, "m_HandImage").sprite.name, b.IsAnimation(), On(c)));
		World.RunFrames(6);
		Assert.Equal((false, false, false, true), (b.IsAnimation(), On(b), On(c), On(a)));
		World.RunFrames(16);
		Assert.False(On(a));
		// 30 x 30 degrees: half turns
		Assert.All(Part<GameObject[]>(t, "m_EffectObjects"), o => Assert.Equal(1, Math.Abs(o.transform.localRotation.y), 3));
	}

	[Fact]
	public void ShopButtonCoolTime_FillsThenResetsWithSparkle_SparkleSpreadsFadesAndHides()
	{
		var s = Load<GameViewShopButtonObject>();
		var fx = Part<ExitShopCoolTimeEffectObject>(s, "m_EffectObject");
		fx.gameObject.SetActive(false); // as in the scene
		var btn = Part<Image>(s, "m_ButtonImage"); var cool = Part<Image>(s, "m_CoolTimeImage");
		Assert.False(s.IsCoolTime());
		// A fill near 0.5 after 3601 frames puts the full cool time at about 7200 frames; the 3610
		// further frames take it past the end.
		s.StartCoolTime(); World.RunFrames(3601);
		Assert.Equal((true, "m_ShopOffSprite", true), (s.IsCoolTime(), btn.sprite.name, On(cool)));
		Assert.InRange(cool.fillAmount, 0.49f, 0.51f);
		World.RunFrames(3610);
		// At the end the button turns back on, the cool image hides and the sparkle starts.
		Assert.Equal((false, "m_ShopOnSprite", false, true), (s.IsCoolTime(), btn.sprite.name, On(cool), fx.IsAnimation()));
		var tw = Part<List<GameObject>>(fx, "m_TwinkleObjects");
		// The first three sparkles spread right, up and left, and the first is already fading.
		Assert.True(tw[0].transform.localPosition.x > 0 && tw[1].transform.localPosition.y > 0 && tw[2].transform.localPosition.x < 0);
		Assert.True(tw[0].GetComponent<Image>().color.a < 1);
		// 120 frames are enough for the sparkle to finish.
		World.RunFrames(120);
		Assert.False(fx.IsAnimation());
	}

	[Fact]
	public void UserRecords_CountersStopAtIntMax_MaxRecordsOnlyRise_SavedAndLoaded()
	{
		var r = Game.GetUserRecordData();
		// Each counter starts one below int.MaxValue: the first add reaches the maximum and the
		// next two must leave it there.
		r.TotalPlayCount = r.TotalKillNpc = r.TotalComboPlayCount = r.TotalLoginBonusCount = r.TotalGetFreeJewelCount
			= r.TotalJewelCount = r.TotalSetLadderCount = r.TotalCountGetRareGimic = r.TotalCountBuyGimic = int.MaxValue - 1;
		var adds = new Action[] { r.AddPlayCount, r.AddKillNpc, r.AddComboPlayCount, r.AddLoginBonus, r.AddGetFreeJewelCount,
			() => r.AddJewelCount(1), r.AddUseLadderCount, r.AddGetRareGimic, r.AddBuyGimic };
		for (int i = 0; i < 3; i++) foreach (var add in adds) add();
		// Each setter returns true only when the new value beats the stored one; the repeated 9
		// returns false.
		Assert.Equal((true, false, true, false, true, false, true, false),
			(r.SetMaxScore(100), r.SetMaxScore(50), r.SetMaxStage(3), r.SetMaxStage(2), r.SetMaxCombo(9), r.SetMaxCombo(9), r.SetMaxKillNpc(4), r.SetMaxKillNpc(1)));
		// The no-continue setters also keep only the higher value: 2 and 80.
		r.SetMaxStageWithOutContinue(2); r.SetMaxStageWithOutContinue(1); r.SetMaxScoreWithOutContinue(80); r.SetMaxScoreWithOutContinue(10);
		// Saved, reset and reloaded, so the checks below read the data back from storage.
		Game.SaveGameRecordData();
		World.Reset();
		r = Game.GetUserRecordData();
		Assert.Equal((100, 3, 9, 4, 2, 80), (r.MaxScore, r.MaxStage, r.MaxComboCount, r.MaxKillNpc, r.MaxStageWithOutContinue, r.MaxScoreWithOutContinue));
		Assert.All(new[] { r.TotalPlayCount, r.TotalKillNpc, r.TotalComboPlayCount, r.TotalLoginBonusCount, r.TotalGetFreeJewelCount,
			r.TotalJewelCount, r.TotalSetLadderCount, r.TotalCountGetRareGimic, r.TotalCountBuyGimic }, n => Assert.Equal(int.MaxValue, n));
	}

	[Fact]
	public void DebugWrapper_IntVector2_AchievementApiUnlocksOnlyWhenSignedIn()
	{
		try
		{
			// With output off, Log prints nothing but still stores logMessage, while LogError
			// prints with an Error prefix anyway.
			Debug.isOutputLog = false;
			Assert.Equal("", Printed(() => Debug.Log("quiet")));
			Assert.Equal("quiet", Debug.logMessage);
			Assert.Equal("Error: loud" + Environment.NewLine, Printed(() => Debug.LogError("loud")));
			// SetUp turns output back on; it runs again in finally so later tests log normally.
			Debug.SetUp();
			Assert.Equal("hello" + Environment.NewLine, Printed(() => Debug.Log("hello")));
			Assert.Equal(("stop", "stop"), (Assert.Throws<Exception>(() => Debug.BreakOrThrow("stop")).Message, Debug.logMessage));
		}
		finally { Debug.SetUp(); }

		var a = new IntVector2(3, -2); var b = new IntVector2(4, 5);
		// Component-wise operators, for example a * b = (3*4, -2*5) = (12, -10).
		Assert.Equal(new[] { new IntVector2(7, 3), new IntVector2(-1, -7), new IntVector2(12, -10) }, new[] { a + b, a - b, a * b });

		IAchievement got = null;
		// Signed out, the callback is never invoked.
		new AchievementAPI("achievement_1").Send(x => got = x);
		Assert.Null(got); // signed out
		// After activating and authenticating, sending unlocks the achievement and passes it back
		// completed.
		PlayGamesPlatform.Activate(); Social.localUser.Authenticate(_ => { });
		string s = Printed(() => new AchievementAPI("achievement_1").Send(x => got = x));
		Assert.Equal(("achievement_1", true), (got.id, got.completed));
		Assert.Contains("Play Games: achievement achievement_1 unlocked", s);
	}
}
