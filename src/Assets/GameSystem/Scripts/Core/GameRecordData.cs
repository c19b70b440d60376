/*
 * Holds one play's score and its continue counts. GameSystem saves it as JSON, and
 * IsNewRecordScore compares the score with the saved best.
 */
using System;

// プレイ中のゲームの記録
[Serializable]
public class GameRecordData
{
	public int Score;
	public int ContinueTotalCount;		//コンティニューした回数
	public int ContinueShowAdCount;		//広告でコンティニューした回数

	public GameRecordData()
	{
		this.Score = 0;
		this.ContinueTotalCount = 0;
		this.ContinueShowAdCount = 0;
	}

	//最大スコアを超えているか
	public bool IsNewRecordScore()
	{
		// The check is strictly greater, so a score equal to MaxScore is not a new record.
		return Score > Singleton<GameSystem>.Instance.GetUserRecordData().MaxScore;
	}

	public int GetContinueShowAdCount()
	{
		return ContinueShowAdCount;
	}

	//コンティニュー回数を加算
	public void AddContinueTotalCount()
	{
		ContinueTotalCount++;
	}

	//広告コンティニュー回数を加算
	public void AddContinueShowAdCount()
	{
		ContinueShowAdCount++;
	}
}
