// Stand-in for the Unity engine (UnityEngine): Social and UnityEngine.SocialPlatforms.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate( Action<bool> callback );
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public interface IScore
	{
		int rank { get; }
	}

	/// <summary>
	/// Holds only these members; Unity's ISocialPlatform also declares LoadScores, LoadUsers,
	/// CreateLeaderboard and more.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore( long score, string board, Action<bool> callback );
		void ReportProgress( string achievementID, double progress, Action<bool> callback );
		void LoadAchievements( Action<IAchievement[]> callback );
		IAchievement CreateAchievement();
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	// The platform Unity has when no other is activated: nobody can sign in, so every call answers failure or nothing.
	public class Local : ISocialPlatform
	{
		class User : ILocalUser
		{
			public bool authenticated { get { return false; } }
			/// <summary>
			/// Sign-in always fails here, while Unity's own Local platform, in the editor, signs in
			/// a local test user and keeps reported scores and achievements in memory.
			/// </summary>
			public void Authenticate( Action<bool> callback ) { callback?.Invoke( false ); }
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		readonly User m_User = new User();
		public ILocalUser localUser { get { return m_User; } }
		public void ReportScore( long score, string board, Action<bool> callback ) { callback?.Invoke( false ); }
		public void ReportProgress( string achievementID, double progress, Action<bool> callback ) { callback?.Invoke( false ); }
		public void LoadAchievements( Action<IAchievement[]> callback ) { callback?.Invoke( new IAchievement[0] ); }
		public IAchievement CreateAchievement() { return new Achievement(); }
		public void ShowAchievementsUI() { } // signed out: nothing to show
		public void ShowLeaderboardUI() { }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore( long score, string board, Action<bool> callback ) { Active.ReportScore( score, board, callback ); }
		public static void ReportProgress( string achievementID, double progress, Action<bool> callback ) { Active.ReportProgress( achievementID, progress, callback ); }
		public static void LoadAchievements( Action<IAchievement[]> callback ) { Active.LoadAchievements( callback ); }
		public static IAchievement CreateAchievement() { return Active.CreateAchievement(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
