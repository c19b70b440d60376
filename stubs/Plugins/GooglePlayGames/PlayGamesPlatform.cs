// Stand-in for Google Play Games Services for Unity (GooglePlayGames, GooglePlayGames.BasicApi): sign-in (refused offline), the account's best scores and achievement progress (a file in the data folder), the configured achievements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart { PlayerCentered }
	public enum LeaderboardCollection { Public }
	public enum LeaderboardTimeSpan { AllTime }

	public class LeaderboardScoreData
	{
		public IScore PlayerScore { get; internal set; }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }

		// 起動ごとに、アカウントの記録をデータフォルダのファイルから読む
		public static void Activate()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate( Action<bool> callback )
			{
				// Sign-in succeeds whenever the network is reachable, with no account prompt or
				// server check, unlike the real sign-in.
				authenticated = Application.internetReachability != NetworkReachability.NotReachable;
				Debug.Log( authenticated ? "Play Games: signed in" : "Play Games: sign-in refused (offline)" );
				callback( authenticated );
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		class Score : IScore
		{
			public int rank { get; set; }
		}

		// サービスが持つアカウントの記録
		class Account
		{
			public Dictionary<string, long> BestScores = new Dictionary<string, long>();		// leaderboard -> 自分の最高スコア
			public Dictionary<string, double> Progress = PlayGamesAchievements.Keys.ToDictionary( k => k, k => 0.0 );
		}

		readonly string m_File = Path.Combine( Application.persistentDataPath, "PlayGames.json" );
		readonly LocalUser m_User = new LocalUser();
		readonly Account m_Account;
		Dictionary<string, long> m_BestScores { get { return m_Account.BestScores; } }
		Dictionary<string, double> m_Progress { get { return m_Account.Progress; } }

		PlayGamesPlatform()
		{
			// Records come from a local JSON file, not the service's servers, so other devices
			// never see them.
			m_Account = File.Exists( m_File ) ? JsonConvert.DeserializeObject<Account>( File.ReadAllText( m_File ) ) : new Account();
		}

		void Save() { File.WriteAllText( m_File, JsonConvert.SerializeObject( m_Account ) ); }

		public ILocalUser localUser { get { return m_User; } }

		public void ReportScore( long score, string board, Action<bool> callback )
		{
			if( m_User.authenticated )
			{
				long best;
				m_BestScores[ board ] = m_BestScores.TryGetValue( board, out best ) ? Math.Max( best, score ) : score;
				Save();
				Debug.Log( "Play Games: score " + score + " on " + board );
			}
			callback( m_User.authenticated );
		}

		// 順位: このサービスで記録を持つのは自分だけなので、記録があれば 1、なければ自分のスコアなし(null)
		public void LoadScores( string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback )
		{
			callback( new LeaderboardScoreData { PlayerScore = m_BestScores.ContainsKey( leaderboardId ) ? new Score { rank = 1 } : null } );
		}

		public void ReportProgress( string achievementID, double progress, Action<bool> callback )
		{
			bool isSuccess = m_User.authenticated && m_Progress.ContainsKey( achievementID );
			if( isSuccess && progress > m_Progress[ achievementID ] )
			{
				m_Progress[ achievementID ] = Math.Min( progress, 100 );
				Save();
				Debug.Log( "Play Games: achievement " + achievementID + ( progress >= 100 ? " unlocked" : " " + progress + "%" ) );
			}
			callback( isSuccess );
		}

		public void LoadAchievements( Action<IAchievement[]> callback )
		{
			callback( m_User.authenticated
				? m_Progress.Select( p => (IAchievement)new Achievement { id = p.Key, percentCompleted = p.Value } ).ToArray()
				: new IAchievement[ 0 ] );
		}

		public IAchievement CreateAchievement()
		{
			return new Achievement();
		}

		public void ShowAchievementsUI()
		{
			// Prints the unlocked count and ids to the log, where the real plugin opens its
			// achievements screen.
			Debug.Log( string.Format( "Play Games: achievements, {0} of {1} unlocked: {2}", m_Progress.Count( p => p.Value >= 100 ), m_Progress.Count,
				string.Join( " ", m_Progress.Where( p => p.Value >= 100 ).Select( p => p.Key ) ) ) );
		}

		public void ShowLeaderboardUI()
		{
			// Logs each best score as rank 1 instead of opening the real leaderboard screen.
			Debug.Log( "Play Games: leaderboards " + string.Join( " ", m_BestScores.Select( p => p.Key + ": 1. " + p.Value ) ) );
		}
	}
}
