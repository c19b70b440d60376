// Stand-in for the Adfurikun movie reward SDK (rewarded video ads): plays at once and reports to the source object.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility
{
	public enum ADF_MovieStatus
	{
		NOT_PREPARED,
		PREPARED,
		SHOW_START,
		SHOW_FINISH,
		SHOW_FAILED,
		CLOSE,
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
			Send( ADF_MovieStatus.NOT_PREPARED );
			return;
		}
		Debug.Log( "Adfurikun: movie reward shown" );
		Send( ADF_MovieStatus.SHOW_START );
		Send( ADF_MovieStatus.SHOW_FINISH );
		Send( ADF_MovieStatus.CLOSE );
	}

	void Send( ADF_MovieStatus status )
	{
		m_SrcObject.SendMessage( "MovieRewardCallback", new ArrayList { (int)status, APP_ID, NETWORK } );
	}
}
