// Stand-in for the Adfurikun movie reward SDK (rewarded video ads): plays at once and reports to the source object.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility
{
	// 三つの書き方: 同じ状態は同じ値
	public enum ADF_MovieStatus
	{
		NotPrepared = 0, NOT_PREPARED = 0, PREPARE_FAIL = 0,
		PrepareOk = 1, PREPARED = 1, PREPARE_FINISH = 1,
		Playing = 2, SHOW_START = 2, START = 2,
		FinishedPlaying = 3, SHOW_FINISH = 3, FINISH = 3,
		PlayingError = 4, SHOW_FAILED = 4, FAIL = 4,
		Closed = 5, CLOSE = 5,
	}

	const string APP_ID = "adfurikun";
	const string NETWORK = "local";

	public static readonly AdfurikunMovieRewardUtility instance = new AdfurikunMovieRewardUtility();

	GameObject m_SrcObject;

	public void setMovieRewardSrcObject( GameObject obj )
	{
		m_SrcObject = obj;
	}

	// 動画再生: 通信不能なら準備未完了、そうでなければ 開始 → 完了 → 閉じる
	public void playMovieReward()
	{
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			Send( ADF_MovieStatus.NotPrepared );
			return;
		}
		Debug.Log( "Adfurikun: movie reward shown" );
		Send( ADF_MovieStatus.Playing );
		Send( ADF_MovieStatus.FinishedPlaying );
		Send( ADF_MovieStatus.Closed );
	}

	void Send( ADF_MovieStatus status )
	{
		m_SrcObject.SendMessage( "MovieRewardCallback", new ArrayList { (int)status, APP_ID, NETWORK } );
	}
}
