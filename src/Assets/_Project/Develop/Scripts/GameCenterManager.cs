using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Drives Google Play Games sign-in through Unity's Social API and uses it for one leaderboard and
/// for achievements. The sign-in outcome is saved as the user's cancel flag, which stops later
/// automatic prompts after a failure. After a successful sign-in the incomplete achievements are
/// cached in m_AchievementList, and the Send...Achievement methods turn a progress count into at
/// most one unlock from that cache.
/// </summary>
public class GameCenterManager : Singleton<GameCenterManager> {

	/// <summary>
	/// ランキング取得イベント
	/// </summary>
	private System.Action<int> m_CallbackLoadScore = null;

	/// <summary>
	/// 達成済みの実績リスト
	/// </summary>
	private List<IAchievement> m_AchievementList = new List<IAchievement>();
	
	/// <summary>
	/// ログインUI表示
	/// </summary>
	private bool m_IsShowLoginActivity = false;
	
	/// <summary>
	/// ランキングID
	/// </summary>
	private string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Prompts at most once per instance, and not at all if a previous sign-in failed or the user
	/// is already signed in; the once-only flag is set right after Authenticate is called, before
	/// its result.
	/// </summary>
	public void Init()
	{
		if (m_IsShowLoginActivity) {
			return;
		}

		if (GameSystem.Instance.GetUserData().IsCancelGpgs) {
			// 初回キャンセルしているので、再度ログインを促すのをやめる
			return;
		}

		if (Social.localUser.authenticated) {
			return;
		}

		// GPGSの初期化
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// 認証済みユーザーの場合はログインを実行する
		Social.localUser.Authenticate(this.CallbackAuthentication);
		m_IsShowLoginActivity = true;
	}

	/// <summary>
	/// Ignores both the cancel flag and the once-only flag, so it can prompt again when a
	/// leaderboard or achievement screen is requested.
	/// </summary>
	public void InitForce()
	{
		if (Social.localUser.authenticated) {
			return;
		}

		// GPGSの初期化
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// 認証済みユーザーの場合はログインを実行する
		Social.localUser.Authenticate(this.CallbackAuthentication);
	}

	public void ResetAchievements()
	{
	}

	/// <summary>
	/// Only the latest callback is kept; LoadScores calls it with the player's rank.
	/// </summary>
	public void SetCallbackLoadScore(Action<int> callback) {
		m_CallbackLoadScore = callback;
	}
	
	/// <summary>
	/// ランキング情報を取得する.
	/// </summary>
	public void LoadScores() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		// A player-centred page of one row yields just the player's own entry; the rank becomes 0
		// when the player has no score.
		GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(
			LEADERBOARD_ID,
			LeaderboardStart.PlayerCentered,
			1,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime,
			(data) =>
		{
			int rank = data.PlayerScore != null ? data.PlayerScore.rank : 0;

			if (m_CallbackLoadScore != null) {
				m_CallbackLoadScore(rank);
			}
		});
	}

	/// <summary>
	/// Gpgsログイン終了.
	/// </summary>
	private void CallbackAuthentication(bool isSuccess)
	{
		// Success clears and saves the cancel flag, then loads achievements and the rank; failure
		// sets and saves it, so Init stays silent until InitForce succeeds.
		if (isSuccess) {
			// ログインが成功したらキャンセルをオフ
			GameSystem.Instance.GetUserData().IsCancelGpgs = false;
			GameSystem.Instance.SaveData();

			Debug.Log("Authenticated");
			Social.LoadAchievements(CallbacLoadAchievements);
			LoadScores();
		} else {
			// ログインが失敗したらキャンセルをオン
			GameSystem.Instance.GetUserData().IsCancelGpgs = true;
			GameSystem.Instance.SaveData();

			Debug.Log("Failed to authenticate");
		}
	}
	
	/// <summary>
	/// 実績情報を取得する.
	/// </summary>
	private void CallbacLoadAchievements(IAchievement[] achievements) {
		// Keeps only achievements not yet completed, appending them to the cache that
		// SendAchievement searches.
		if (achievements.Length == 0) {
			// 未達成の実績がない場合
			return;
		}
		
		for (int i = 0; i < achievements.Length; ++i) {
			
			if (achievements[i].completed) {
				continue;
			}
			
			m_AchievementList.Add(achievements[i]);
		}
	}
	
	public void AddClearAchievementListForWebGL(int id) {
	}

	/// <summary>
	/// ランキングスコア送信.
	/// </summary>
	public void SendScore(int score) {
		if (!Social.localUser.authenticated) {
			return;
		}

		// The report result is only logged.
		Social.ReportScore(score, LEADERBOARD_ID, (bool success) => {
			Debug.Log( (success ? "スコア報告は成功しました" : "スコア報告は失敗しました") );	//報告結果の出力
		});
	}
	
	/// <summary>
	/// 実績送信.
	/// </summary>
	private bool SendAchievement(string achievementID) {
		
		// Returns true as soon as a matching incomplete entry is found and its report is started,
		// before the server answers; returns false when the id is not cached.
		for (int i = 0; i < m_AchievementList.Count; ++i) {
			// 特定の実績IDが指定されなかったら抜ける処理
			if (m_AchievementList[i].id != achievementID) {
				continue;
			}
			
			// クリア済みなら抜ける処理
			if (m_AchievementList[i].completed) {
				continue;
			}
			
			AchievementAPI ach = new AchievementAPI( achievementID );
			
			// 指定IDのアチーブメントをアンロックする
			ach.Send((achievement) => {
				// Runs only after a successful report: grants the bonus box for this id and drops
				// the entry so it is not sent again.
				Singleton<ViewControllerManager>.Instance.TopBonusBoxViewController.SetAchievementBonusBox(achievementID);
				
				for (int j = 0; j < m_AchievementList.Count; ++j) {
					if (m_AchievementList[j].id == achievement.id) {
						m_AchievementList.Remove( m_AchievementList[j] );
						break;
					}
				}
			});

			return true;
		}

		return false;
	}

	private bool SendAchievementForWebGL(int achievementId) {
		return false;
	}

	/// <summary>
	/// 実績を送信する.
	/// </summary>
	private void CheckAchievement(int[] ids, int checkCount) {

		// Nothing is sent before sign-in or while GameSystem reports the tutorial.
		if (!Social.localUser.authenticated) {
			return;
		}

		// チュートリアル中はプレイ系以外送らない
		if (GameSystem.Instance.IsTutorial) {
			return;
		}

		// Checks ids in order and stops after the first unlock that starts. With assumed
		// thresholds where id 2 needs 1 and id 3 needs 5, a count of 7 passes both; id 2 is sent
		// if still cached, otherwise id 3.
		for (int j = 0; j < ids.Length; j++) {
			MasterData.AchievementData data = MasterData.Achievements.Get (ids[j]);
			if (data.value <= checkCount) {
				if( this.SendAchievement(MasterData.Achievements.Get(ids[j]).android_key) ) break;
			}
		}
    }

	/// <summary>
	/// チュートリアル終了
	/// </summary>
	public void SendTutorialAchievement() {
		// Because CheckAchievement skips while IsTutorial is true, this only has an effect once
		// GameSystem no longer reports the tutorial.
		this.CheckAchievement(new int[]{1}, 1);
	}

	/// <summary>
	/// ログインボーナス
	/// </summary>
	public void SendLoginBonusAchievement(int count) {
		this.CheckAchievement(new int[]{2, 3, 4, 5}, count);
	}

	/// <summary>
	/// 宝石交換
	/// </summary>
	public void SendGetFreeJewelAchievement(int count) {
		this.CheckAchievement(new int[]{6, 7, 8, 9, 10}, count);
	}

	/// <summary>
	/// 宝石購入
	/// </summary>
	public void SendGetJewelAchievement(int count) {
		this.CheckAchievement(new int[]{11, 12, 13, 14, 15}, count);
	}

	/// <summary>
	/// ウェーブ
	/// </summary>
	public void SendWaveAchievement(int curWave) {
		this.CheckAchievement(new int[]{16, 17, 18, 19, 20, 21}, curWave);
	}

	/// <summary>
	/// 倒した敵数
	/// </summary>
	public void SendTotalKillNpcAchievement(int totalKill) {
		this.CheckAchievement(new int[]{22, 23, 24, 25, 26, 27, 28, 29}, totalKill);
	}

	/// <summary>
	/// お邪魔ギミック破壊
	/// </summary>
	public void SendKillNpcByBeatGimicAchievement(int gimicId, int count) {
		// ThunderPlant and IcePytanPlant share ids 30 and 31, FirePlant uses 32 and 33,
		// IceDamagePlant 34 and 35; any other gimicId sends nothing.
		if (gimicId == (int)GimicId.ThunderPlant || gimicId == (int)GimicId.IcePytanPlant) {
			this.CheckAchievement(new int[]{30, 31}, count);
			return;
		}
		else if (gimicId == (int)GimicId.FirePlant) {
			this.CheckAchievement(new int[]{32, 33}, count);
			return;
		}
		else if (gimicId == (int)GimicId.IceDamagePlant) {
			this.CheckAchievement(new int[]{34, 35}, count);
			return;
		}
	}

	/// <summary>
	/// レベルアップ
	/// </summary>
	public void SendUseLadderCountAchievement(int count) {
		this.CheckAchievement(new int[]{36, 37, 38, 39}, count);
	}

	/// <summary>
	/// 落下コンボ
	/// </summary>
	public void SendComboNumAchievement(int count) {
		this.CheckAchievement(new int[]{40, 41}, count);
	}

	/// <summary>
	/// 累計コンボ回数
	/// </summary>
	public void SendTotalComboAchievement(int count) {
		this.CheckAchievement(new int[]{42, 43, 44, 45}, count);
	}

	/// <summary>
	/// ギミック購入
	/// </summary>
	public void SendBuyGimicAchievement(int count) {
		this.CheckAchievement(new int[]{46, 47, 48}, count);
	}

	/// <summary>
	/// レアギミック購入
	/// </summary>
	public void SendBuyRareGimicAchievement(int count) {
		this.CheckAchievement(new int[]{49, 50, 51}, count);
	}

	/// <summary>
	/// レアギミック使用
	/// </summary>
	public void SendUseBuyGimicAchievement(int count) {
		this.CheckAchievement(new int[]{52, 53, 54}, count);
	}

	/// <summary>
	/// 総合得点
	/// </summary>
	public void SendTotalGameScoreAchievement(int count) {
		this.CheckAchievement(new int[]{55, 56, 57, 58}, count);
	}

	/// <summary>
	/// ランキングを表示
	/// </summary>
	public void ShowLeaderBoard() {
		// When signed out this only starts sign-in and returns; the leaderboard is not shown until
		// a later call.
		if (!Social.localUser.authenticated) {
			this.InitForce();
			return;
		}

		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// 実績を表示
	/// </summary>
	public void ShowAchievement() {
		// Same rule as ShowLeaderBoard, applied to the achievements screen.
		if (!Social.localUser.authenticated) {
			this.InitForce();
			return;
		}

		Social.ShowAchievementsUI();
	}
}
