using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 22-24: Play Games, Facebook and Everyplay through the game's managers.
public class ServiceTests : GameTest
{
	static GameCenterManager Gpgs => Singleton<GameCenterManager>.Instance;
	static FacebookManager Fb => Singleton<FacebookManager>.Instance;

	// What the services print (their screens).
	static string Out(Action act)
	{
		var old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try { act(); } finally { Console.SetOut(old); }
		return text.ToString();
	}

	[Fact]
	public void RefusedSignInIsRememberedUntilAScreenAsks()
	{
		Application.internetReachability = NetworkReachability.NotReachable;	// offline: sign-in refused
		Gpgs.Init();
		Assert.True(Game.GetUserData().IsCancelGpgs);
		World.Reset();	// next start, online: the refusal is read back and not asked again
		Gpgs.Init();
		Assert.False(Social.localUser.authenticated);
		Assert.DoesNotContain("leaderboards", Out(Gpgs.ShowLeaderBoard));	// signs in first
		Assert.True(Social.localUser.authenticated);
		Assert.False(Game.GetUserData().IsCancelGpgs);
		Assert.Contains("leaderboards", Out(Gpgs.ShowLeaderBoard));
	}

	[Fact]
	public void RankFollowsTheSentScore()
	{
		var ranks = new List<int>();
		Gpgs.SetCallbackLoadScore(ranks.Add);
		Gpgs.SendScore(300);	// signed out: not sent
		Gpgs.Init();
		Gpgs.SendScore(500);
		Gpgs.LoadScores();
		World.Reset();	// next start: the service still has the score
		Gpgs.SetCallbackLoadScore(ranks.Add);
		Gpgs.Init();
		Assert.Equal(new[] { 0, 1, 1 }, ranks);
		Assert.Contains(": 1. 500", Out(Gpgs.ShowLeaderBoard));
	}

	[Fact]
	public void LoginCountUnlocksTheFirstReachedAchievementIntoTheBonusBox()
	{
		Gpgs.SendLoginBonusAchievement(7);	// signed out
		Gpgs.Init();
		Game.IsTutorial = true;
		Gpgs.SendLoginBonusAchievement(7);
		Game.IsTutorial = false;
		Gpgs.SendLoginBonusAchievement(7);
		Gpgs.SendLoginBonusAchievement(12);
		World.Reset();	// next start: the unlocked ones are not rewarded again
		Gpgs.Init();
		Gpgs.SendLoginBonusAchievement(12);
		var bonus = Game.GetUserData().BonusDatas;
		Assert.Equal(new[] { 2, 3 }, bonus.Select(b => b.AchievementId));
		Assert.Equal(new[] { 5, 10 }, bonus.Select(b => b.Count));
		Assert.True(Part<GameObject>(Views.TopBonusBoxViewController, "m_BoxObject").activeSelf);
		Assert.Contains("2 of 58 unlocked: achievement_2 achievement_3", Out(Gpgs.ShowAchievement));
	}

	[Fact]
	public void FacebookLoginNamesThePlayerAndRanksThePlayersScores()
	{
		List<FBData.Score> scores = null;
		Fb.Init();
		Assert.True(Fb.IsInitialized());
		Fb.GetScoreList(s => scores = s);	// signed out: an error, no list
		Assert.Null(scores);
		bool ok = false, failed = false;
		Application.internetReachability = NetworkReachability.NotReachable;
		Fb.Login(() => ok = true, () => failed = true);
		Assert.True(failed && !ok);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Fb.Login(() => ok = true, null);
		Assert.True(ok);
		Assert.Equal(Environment.UserName, Fb.GetUserName());
		Fb.SendScore(40);
		Fb.SendScore(70);
		var image = new GameObject("icon").AddComponent<Image>();
		Fb.GetPicture(Fb.GetUserID(), image);
		World.RunFrames(2);
		Assert.Equal(64, image.sprite.texture.width);
		string me = Fb.GetUserID();
		// a second player: a data folder of her own, this one's service folder
		string[] names = { "UNITY_PERSISTENT_DATA_PATH", "FACEBOOK_SERVICE_PATH", "FACEBOOK_USER_NAME" };
		var was = names.Select(Environment.GetEnvironmentVariable).ToArray();
		string[] hers = { Path.Combine(DataPath, "ann"), Path.Combine(DataPath, "Facebook"), "ann" };
		try
		{
			for (int i = 0; i < 3; i++) Environment.SetEnvironmentVariable(names[i], hers[i]);
			World.Reset();
			Fb.Init();
			Fb.Login(() => { }, null);
			Fb.SendScore(60);
			Assert.Contains(Environment.UserName, Out(Fb.GetFriendList));
			Fb.GetScoreList(s => scores = s);
		}
		finally { for (int i = 0; i < 3; i++) Environment.SetEnvironmentVariable(names[i], was[i]); }
		Assert.Equal(new[] { (1, 70, Environment.UserName), (2, 60, "ann") }, scores.Select(s => (s.rank, s.score, s.user.name)));
		Assert.Equal(me, scores[0].user.id);
	}

	[Fact]
	public void FacebookInvitesSharesAndPays()
	{
		Fb.Init();
		Fb.Login(() => { }, null);
		var said = Out(() =>
		{
			Fb.GetFriendList();
			Fb.InviteFriends();
			Fb.InviteFriends("42");
			Fb.ShareLink("http://a.example/", "http://a.example/i.png", "T", "D");
			Fb.ShareLinkNotImage("http://b.example/", "T", "D");
		});
		Assert.Equal(2, said.Split("\"Stop the enemies with traps!\" to ").Length - 1);
		Assert.Contains("to 42", said);
		Assert.Contains("share link http://b.example/", said);
		Fb.FeedShare();
		Assert.Contains("postId", Debug.logMessage);
		string error = null;
		Fb.PaymentJewel("http://pay.example/", "r1", r => error = r.Error);
		Assert.Equal("unpaid", error);
	}

	[Fact]
	public void EveryplayReportsRecordingBetweenStartAndStop()
	{
		var rec = new GameObject("rec").AddComponent<EveryplayManager>();
		World.RunFrames(1);
		rec.Init();
		var said = Out(() =>
		{
			rec.StartRecording();
			Assert.True(rec.IsRecording());
			rec.PauseRecording();
			rec.ResumeRecording();
			rec.StopRecording();
			rec.ShowShare(1234);
			rec.Show();
		});
		Assert.False(rec.IsRecording());
		Assert.True(rec.IsRecordingFinished());
		Assert.Matches("paused(.|\n)*resumed(.|\n)*stopped(.|\n)*score=1234(.|\n)*showing", said);
		rec.Init();
		Assert.False(rec.IsRecordingFinished());
	}
}
