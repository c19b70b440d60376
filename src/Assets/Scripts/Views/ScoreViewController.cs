/*
 * Reads the current game's score from GameSystem's game record.
 */
using UnityEngine;

// スコア表示
public class ScoreViewController : MonoBehaviour
{
	// 今回のスコア
	public int GetScore()
	{
		return Singleton<GameSystem>.Instance.GetGameRecordData().Score;
	}
}
