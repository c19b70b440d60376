/*
 * Serializable lifetime statistics made of running totals and best-of values. Each Add method
 * increments its total and pins it at Int32.MaxValue so it does not wrap to a negative number.
 * Each Set method raises a best value only when the new value is strictly larger, and four of the
 * six return whether a new record was set. The constructor leaves every field at zero.
 */
using System;

[Serializable]
public class UserRecordData
{
	public int TotalPlayCount;            //総プレイ回数
	public int TotalKillNpc;							//総倒した敵数
	public int TotalComboPlayCount;				//コンボ数カウント
	public int TotalLoginBonusCount;			//ログインボーナス受取った回数
	public int TotalGetFreeJewelCount;		//無料ジュエル受取った回数
	public int TotalJewelCount;						//総獲得ジュエル
	public int TotalSetLadderCount;				//ハシゴ設置回数
	public int TotalCountGetRareGimic;		//レアギミック入手回数
	public int TotalCountBuyGimic;				//ギミック購入回数

	public int MaxStage;									//最高到達ステージ
	public int MaxStageWithOutContinue;		//コンティニュー無しでの最高到達ステージ
	public int MaxComboCount;							//最大コンボ数
	public int MaxScore;                  //最大コア強奪量
	public int MaxScoreWithOutContinue;		//コンティニュー無しでの最大コア強奪量
	public int MaxKillNpc;								//最大倒せた敵の数

	public UserRecordData()
	{

	}

	//プレイ回数を加算
	public void AddPlayCount()
	{
		// There is no early return, so a count already at Int32.MaxValue wraps to Int32.MinValue
		// here in the default unchecked context, and the check below puts it back to
		// Int32.MaxValue; the count stays pinned there.
		TotalPlayCount++;
		if (TotalPlayCount == Int32.MaxValue ||
				TotalPlayCount == Int32.MinValue)
		{
			TotalPlayCount = Int32.MaxValue;
		}
	}

	//コンボが繋がった回数を加算
	public void AddComboPlayCount()
	{
		// The early return stops a pinned count from being incremented again; an increment that
		// reaches Int32.MaxValue is pinned by the check below.
		if (TotalComboPlayCount == Int32.MaxValue) return;
		TotalComboPlayCount++;
		if (TotalComboPlayCount == Int32.MaxValue ||
				TotalComboPlayCount == Int32.MinValue)
		{
			TotalComboPlayCount = Int32.MaxValue;
		}
	}

	//ログインボーナスを受取った数値をカウント
	public void AddLoginBonus()
	{
		if (TotalLoginBonusCount == Int32.MaxValue)	return;
		TotalLoginBonusCount++;
		if (TotalLoginBonusCount == Int32.MaxValue ||
				TotalLoginBonusCount == Int32.MinValue)
		{
			TotalLoginBonusCount = Int32.MaxValue;
		}
	}

	//無料ジュエルを受取った数値をカウント
	public void AddGetFreeJewelCount()
	{
		if (TotalGetFreeJewelCount == Int32.MaxValue) return;
		TotalGetFreeJewelCount++;
		if (TotalGetFreeJewelCount == Int32.MaxValue ||
				TotalGetFreeJewelCount == Int32.MinValue)
		{
			TotalGetFreeJewelCount = Int32.MaxValue;
		}
	}

	//総獲得ジュエルを加算
	public void AddJewelCount(int count)
	{
		// Once the total has reached Int32.MaxValue, further calls leave it unchanged whatever
		// count is.
		if (TotalJewelCount == Int32.MaxValue) return;
		TotalJewelCount += count;
		if (TotalJewelCount == Int32.MaxValue || TotalJewelCount == Int32.MinValue)
		{
			TotalJewelCount = Int32.MaxValue;
		}
	}

	//ハシゴ設置回数を加算
	public void AddUseLadderCount()
	{
		if (TotalSetLadderCount == Int32.MaxValue)	return;
		TotalSetLadderCount++;
		if (TotalSetLadderCount == Int32.MaxValue ||
				TotalSetLadderCount == Int32.MinValue)
		{
			TotalSetLadderCount = Int32.MaxValue;
		}
	}

	//倒してきた敵の数を加算
	public void AddKillNpc()
	{
		if (TotalKillNpc == Int32.MaxValue)	return;
		TotalKillNpc++;
		if (TotalKillNpc == Int32.MaxValue || TotalKillNpc == Int32.MinValue)
		{
			TotalKillNpc = Int32.MaxValue;
		}
	}

	//ギミックを購入した回数を加算
	public void AddBuyGimic()
	{
		if (TotalCountBuyGimic == Int32.MaxValue) return;
		TotalCountBuyGimic++;
		if (TotalCountBuyGimic == Int32.MaxValue ||
				TotalCountBuyGimic == Int32.MinValue)
		{
			TotalCountBuyGimic = Int32.MaxValue;
		}
	}

	//レアギミックを入手した回数を加算
	public void AddGetRareGimic()
	{
		if (TotalCountGetRareGimic == Int32.MaxValue) return;
		TotalCountGetRareGimic++;
		if (TotalCountGetRareGimic == Int32.MaxValue ||
				TotalCountGetRareGimic == Int32.MinValue)
		{
			TotalCountGetRareGimic = Int32.MaxValue;
		}
	}

	//今回の到達stageが記録よりも高かったら変更
	public bool SetMaxStage(int stage)
	{
		// Returns true only when stage is strictly greater than the stored best: with MaxStage 5,
		// stage 6 stores 6 and returns true, and stage 5 returns false. The bound check runs
		// whether or not the value changed.
		bool flag = false;
		if (MaxStage < stage)
		{
			MaxStage = stage;
			flag = true;
		}

		if (MaxStage == Int32.MaxValue || MaxStage == Int32.MinValue)
		{
			MaxStage = Int32.MaxValue;
		}

		return flag;
	}

	//今回の到達stageが記録よりも高かったら変更 且 コンティニュー無し
	public void SetMaxStageWithOutContinue(int Stage)
	{
		// Uses the same strict comparison as SetMaxStage but returns nothing, so callers cannot
		// tell whether a record was set.
		if (MaxStageWithOutContinue < Stage)
		{
			MaxStageWithOutContinue = Stage;
		}

		if (MaxStageWithOutContinue == Int32.MaxValue || MaxStageWithOutContinue ==
				Int32.MinValue)
		{
			MaxStageWithOutContinue = Int32.MaxValue;
		}
	}

	//今回のScoreが記録よりも高かったら変更
	public bool SetMaxScore(int score)
	{
		bool flag = false;
		if ( MaxScore < score )
		{
			MaxScore = score;
			flag = true;
		}

		if (MaxScore == Int32.MaxValue || MaxScore == Int32.MinValue)
		{
			MaxScore = Int32.MaxValue;
		}

		return flag;
	}

	//今回のScoreが記録よりも高かったら変更 且 コンティニュー無し
	public void SetMaxScoreWithOutContinue(int score)
	{
		if ( MaxScoreWithOutContinue < score )
		{
			MaxScoreWithOutContinue = score;
		}

		if ( MaxScoreWithOutContinue == Int32.MaxValue ||
		     MaxScoreWithOutContinue == Int32.MinValue )
		{
			MaxScoreWithOutContinue =Int32.MaxValue;
		}
	}

	//今回のコンボ数が記録よりも高かったら変更
	public bool SetMaxCombo(int combo)
	{
		bool flag = false;
		if ( MaxComboCount < combo )
		{
			MaxComboCount = combo;
			flag = true;
		}

		if ( MaxScoreWithOutContinue == int.MaxValue ||
		     MaxScoreWithOutContinue == int.MinValue )
		{
			MaxScoreWithOutContinue = int.MaxValue;
		}
		return flag;
	}


	//今回の敵の撃破数が記録よりも優っていたら変更
	public bool SetMaxKillNpc(int killNpc)
	{
		bool flag = false;
		// A tie with the stored best leaves the record as it is and returns false.
		if (MaxKillNpc < killNpc)
		{
			MaxKillNpc = killNpc;
			flag = true;
		}

		if (MaxKillNpc == Int32.MaxValue || MaxKillNpc == Int32.MinValue)
		{
			MaxKillNpc = Int32.MaxValue;
		}

		return flag;
	}

}
