/*
 * Runs the dialog that offers to continue play or go to the result screen. Show stores the
 * continue and quit callbacks, makes the back key act as the No button, and fills the texts and
 * buttons from the jewel balance and the continue cost. Paying jewels (OnClickYesButton) and
 * closing a rewarded movie (CLOSE in MovieRewardCallback) both end by running the continue
 * callback. The No button hands the quit callback to the result screen. The continue and No paths
 * pop the back-key callback that Show pushed, so each push is paired with one pop. While the score
 * is a new record, Update alternates the record badge between two sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ContinueDialogViewController : MonoBehaviour
{
	[SerializeField]
	private	Sprite[]			m_NewRecordSprites;
	[SerializeField]
	private	DialogComponent		m_DialogComponent;
	[SerializeField]
	private	GameObject			m_AdButton;
	[SerializeField]
	private	GameObject			m_ShopButton;
	[SerializeField]
	private	GameObject			m_ContinueYesButton;
	[SerializeField]
	private	GameObject			m_ContinueNoButton;
	[SerializeField]
	private	Image				m_NewRecord;
	[SerializeField]
	private	Text				m_TextOwnJewelCount;
	[SerializeField]
	private	Text				m_TextContinueJewelCount;
	[SerializeField]
	private	Text				m_Message;
	[SerializeField]
	private	Text				m_Score;
	[SerializeField]
	private	Text				m_FreeButtonText;
	[SerializeField]
	private	Text				m_ShopButtonText;

	/// <summary>
	/// Set by Show from the record data. Update animates the badge only while it is true.
	/// </summary>
	private	bool				m_IsNewRecord = false;
	/// <summary>
	/// Adds up the per-frame animation rate. Update sets it back to 0 once it reaches 2.
	/// </summary>
	private	float				m_AnimationFrame = 0.0f;
	private	int					m_AnimationIndex = 0;
	/// <summary>
	/// Stored by Show. Runs after a paid continue, or after a rewarded movie is closed.
	/// </summary>
	private	System.Action		m_CallbackContinue = null;
	/// <summary>
	/// Not called here. It is passed to the result screen when the No button or the back key closes
	/// the dialog.
	/// </summary>
	private	System.Action		m_CallbackQuit = null;

	//現在の状態確認用
	public	bool				IsShow()	{ return ( gameObject.activeSelf ); }


	private void Update()
	{
		//ニューレコード中のみ動く
		if ( m_IsNewRecord == true )
		{
			m_AnimationFrame += Singleton<GameSystem>.Instance.GetAnimationFrameRate();
			// With a rate of 0.5 per frame, the frame value runs 0.5, 1.0, 1.5, 2.0, giving
			// indices 0, 1, 1, 0. The value then resets to 0, so each sprite shows for two frames.
			m_AnimationIndex = (int)m_AnimationFrame % 2;

			if ( m_AnimationFrame >= 2.0f )
			{
				m_AnimationFrame = 0.0f;
			}

			//スプライトの変更
			m_NewRecord.sprite = m_NewRecordSprites[ m_AnimationIndex ];
			// Resizes the Image to the new sprite, so frames of different sizes each show at their
			// own size.
			m_NewRecord.SetNativeSize();
		}
	}

	/// <summary>
	/// Resets the animation counters on every call, so the badge always starts on sprite 0. Always
	/// uses the smartphone layout.
	/// </summary>
	public void Show( System.Action callbackYes, System.Action callbackNo )
	{
		m_CallbackContinue	= callbackYes;
		m_CallbackQuit		= callbackNo;

		//ニューレコードの取得
		m_IsNewRecord = Singleton<GameSystem>.Instance.GetGameRecordData().IsNewRecordScore();

		//フレーム、番号の初期化
		m_AnimationFrame	= 0.0f;
		m_AnimationIndex	= 0;

		//ニューレコードの必要性把握
		m_NewRecord.gameObject.SetActive( m_IsNewRecord );

		// Pushed once per Show. OnClickYesButton, OnClickNoButton and ActionContinue pop it, so
		// while the dialog is open the back key behaves like No.
		Singleton<GameSystem>.Instance.PushBackKeyCallback
		(
			()	=>
			{
				OnClickNoButton();
			}
		);

		ShowForSmartPhone();
	}

	//スマートフォン用の表示
	private	void ShowForSmartPhone()
	{
	    // Cost of one continue. It is used for both the label and the enough-jewels check.
	    int jewel = Singleton<GameSystem>.Instance.GetContinueJewel();

		m_TextOwnJewelCount.text	 =  Singleton<GameSystem>.Instance.GetJewel().ToString();
		m_TextContinueJewelCount.text =  jewel.ToString();

		//最初は有効にしておく
		m_DialogComponent.Show();

		//宝石の有無確認
		bool isEnoughJewel = Singleton<GameSystem>.Instance.IsEnoughJewel( jewel );
		
		//宝石が足りない場合のみ広告ボタンを表示
		m_AdButton.SetActive( !isEnoughJewel );
		// The shop button stays hidden in this layout. Only the ad button depends on the jewel
		// check.
		m_ShopButton.SetActive( false );

		// With enough jewels, the message has no free count. Otherwise it shows the ad views left,
		// e.g. a limit of 3 with 1 view used puts 2 into the placeholder.
		if ( isEnoughJewel == true )
		{
			m_Message.text = MasterData.TextResources.GetByKey( "CONTINUE_DIALOG_MESSAGE_WITHOUT_FREE" );
		}
		else
		{
			//最大回数と、現在参照した回数
			int limit = MasterData.GameDefines.GetByKey( "KEY_CONTINUE_SHOW_AD_LIMIT" );
			// ActionContinue raises this count after each closed rewarded movie, which lowers the
			// number shown next time.
			int now   = Singleton<GameSystem>.Instance.GetGameRecordData().GetContinueShowAdCount();

			//メッセージ
			string message = MasterData.TextResources.GetByKey( "CONTINUE_DIALOG_MESSAGE_WITH_FREE" );
			
			//書き換える
			m_Message.text = string.Format( message, ( limit - now ) );
		}

		//表記の書き換え
		m_FreeButtonText.text = MasterData.TextResources.GetByKey( "CONTINUE_DIALOG_MESSAGE_FREE_BUTTON" );

		//フォントの変更
		m_Message.font		= Singleton<ResourceManager>.Instance.GetFont();
		m_FreeButtonText.font	= Singleton<ResourceManager>.Instance.GetFont();

		//スコアの表示
		m_Score.text = Singleton<ViewControllerManager>.Instance.ScoreViewController.GetScore().ToString();
	}

	//WebGL用の表示
	private	void ShowForWebGL()
	{
	    // WebGL layout. It never shows the ad button. When jewels are short, it swaps the Yes
	    // button for the shop button and puts the cost into the message.
	    int jewel = Singleton<GameSystem>.Instance.GetContinueJewel();

		m_TextOwnJewelCount.text	  = Singleton<GameSystem>.Instance.GetJewel().ToString();
		m_TextContinueJewelCount.text = jewel.ToString();

		//最初は有効にしておく
		m_DialogComponent.Show();

		//宝石の有無確認
		bool isEnoughJewel = Singleton<GameSystem>.Instance.IsEnoughJewel( jewel );
		
		//ボタンの初期化
		m_AdButton.SetActive( false );
		m_ShopButton.SetActive( false );
		// Re-enabled on every call, because an earlier short-jewel showing may have hidden it.
		m_ContinueYesButton.SetActive( true );

		//宝石が足りている場合
		if ( isEnoughJewel == true )
		{
			m_Message.text = string.Format( MasterData.TextResources.GetByKey( "CONTINUE_DIALOG_MESSAGE_WEBGL" ), jewel );
		}
		//宝石が足りていない場合
		else
		{
			m_Message.text = string.Format( MasterData.TextResources.GetByKey( "CONTINUE_DIALOG_MESSAGE_NOT_ENOUGH_JEWEL_WEBGL" ), jewel );
			m_ShopButton.SetActive( true );
			m_ContinueYesButton.SetActive( false );
		}

		//フォントの変更
		m_Message.font		= Singleton<ResourceManager>.Instance.GetFont();

		//スコアの表示
		m_Score.text = Singleton<ViewControllerManager>.Instance.ScoreViewController.GetScore().ToString();

		//ショップへ飛ぶボタンの文字の変更
		m_ShopButtonText.text = MasterData.TextResources.GetByKey( "GO_TO_SHOP_YES_BUTTON" );
		m_ShopButtonText.font = Singleton<ResourceManager>.Instance.GetFont();
	}

	public	void Hide()
	{
		m_DialogComponent.Hide();
	}

	/// <summary>
	/// If the jewels do not cover the cost, only the click sound plays and the dialog stays open.
	/// Otherwise the jewels are spent and saved before the continue callback runs.
	/// </summary>
	public void OnClickYesButton()
	{
		//SE再生
		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f );

		// The cost is read again at click time rather than taken from the value shown by Show.
		int jewel = Singleton<GameSystem>.Instance.GetContinueJewel();

		//存在しているかの確認
		if ( Singleton<GameSystem>.Instance.IsEnoughJewel( jewel ) == true )
		{
		    //使用しているジュエル数の計算
		    Singleton<TapjoyManager>.Instance.Tracking( "continue", "continue-jewel", jewel );

		    //毎回の使用しているジュエル数計算
            Singleton<TapjoyManager>.Instance.Tracking( "continue", "continue-total", "jewel", null, "jewel", jewel, "total", jewel );

            //使用しているジュエル数の計算
            Singleton<TapjoyManager>.Instance.Tracking( "use_jewel", "use_jewel-total", "continue", null, "continue", jewel );

			//ボタンを元に戻す
			Singleton<GameSystem>.Instance.PopBackKeyCallback();

			//ウインドウを閉じる
			Hide();

			//宝石を使う
			Singleton<GameSystem>.Instance.UseJewel( jewel );

			//使用回数追加
			Singleton<GameSystem>.Instance.GetGameRecordData().AddContinueTotalCount();

			//セーブ
			Singleton<GameSystem>.Instance.SaveData();

			//登録がされていれば実行する
			if ( m_CallbackContinue != null )
			{
				//コールバック呼び出し
				m_CallbackContinue();
			}
		}
	}

	//コンティニューではないボタン
	public void	OnClickNoButton()
	{
		//ボタンを元に戻す
		Singleton<GameSystem>.Instance.PopBackKeyCallback();

		//SE再生
		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_2_CLICK_CLOSE, 0.5f );
		
        // Opens the result screen with the quit callback, then resumes the game and stops all NPC
        // actions.
        ViewControllerManager viewControllerManager = Singleton<ViewControllerManager>.Instance;

		//リザルト画面の表示を行う
        viewControllerManager.ResultViewController.Show( m_CallbackQuit );

		//ゲーム中の場合、ポーズを解除する
		Singleton<GameSystem>.Instance.Resume();
		//全てのアクションを停止する
		viewControllerManager.NpcViewController.StopAllNpcAction();

        //コンティニュー画面を開いて閉じるを押したことの記録を行う
        Singleton<TapjoyManager>.Instance.Tracking( "continue", "continue-close", 1 );

        //毎回のコンティニュー画面を開いて閉じるを押したことの記録を行う
        Singleton<TapjoyManager>.Instance.Tracking( "continue", "continue-total", "close", null, "jewel", 0, "total", 0 );

		//ウインドウを閉じる
		Hide();
	}

	//広告再生
	public void	OnClickADShowButton()
	{
		//SE再生
		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f );

		//通信不能の場合は帰る
		if ( Application.internetReachability == NetworkReachability.NotReachable )
		{
			// Offline, the dialog fails without starting the movie. FailedShowAd skips the failure
			// tracking in this case but still shows the network error.
			FailedShowAd();

			//中断
			return;
		}

        //ビデオタグ広告閲覧開始を記録する
        Singleton<TapjoyManager>.Instance.Tracking( "continue", "continue-ad", 1 );

        //毎回のビデオタグ広告閲覧開始を記録する
        Singleton<TapjoyManager>.Instance.Tracking( "continue", "continue-total", "Ad", null, "jewel", 0, "total", 0 );

		//リワード動画呼び出し
		AdfurikunMovieRewardUtility.instance.setMovieRewardSrcObject( this.gameObject );
		// This game object is registered with the reward utility before the movie starts.
		// MovieRewardCallback below handles the movie status values.
		AdfurikunMovieRewardUtility.instance.playMovieReward();
	}

	public void OnClickShopButton()
	{
	}

	//続けるボタンを押したときに呼ぶ処理群
	private	void	ActionContinue()
	{
		//画面を横にする
		Screen.orientation = ScreenOrientation.Landscape;

		//ボタンを元に戻す
		Singleton<GameSystem>.Instance.PopBackKeyCallback();

		//使用回数追加
		Singleton<GameSystem>.Instance.GetGameRecordData().AddContinueTotalCount();
		// An ad continue raises both counts. The ad count is what the smartphone message subtracts
		// from the limit.
		Singleton<GameSystem>.Instance.GetGameRecordData().AddContinueShowAdCount();

		//登録がされていれば実行する
		if ( m_CallbackContinue != null )
		{
			//コールバック呼び出し
			m_CallbackContinue();
		}
	}

	//成功
	void	SuccessShowAd()
	{

		//ウインドウを閉じる
		Hide();

		//共通処理
		ActionContinue();

		//保険としてBGMを鳴らしておく
		Singleton<SoundManager>.Instance.PlayBGM();
	}

	//失敗
	void	FailedShowAd()
	{
		// Failure tracking is sent only when the network is reachable. The network error dialog is
		// shown in both cases, with a null callback.
		if ( Application.internetReachability != NetworkReachability.NotReachable )
		{
			//動画の再生に失敗しました
            Singleton<TapjoyManager>.Instance.Tracking( "ad_video", "ad_video", "game_continue", "failure" );
		}

		//失敗
		Singleton<DialogManager>.Instance.MessageDialogViewController.ShowNetworkError( null );
	}


	//リワード動画の捕捉
	private void MovieRewardCallback( ArrayList arr )
	{
		// Index 0 holds the status, 1 the app ID and 2 the ad network key. The app ID and key are
		// only logged.
		AdfurikunMovieRewardUtility.ADF_MovieStatus	status		= (AdfurikunMovieRewardUtility.ADF_MovieStatus)arr[ 0 ];
		string										appID		= arr[ 1 ] as string;
		string										adNetworkKey	= arr[ 2 ] as string;

		// Only CLOSE counts as success and continues the game. NOT_PREPARED and SHOW_FAILED show
		// the error, and the other statuses only log. SHOW_START stops the BGM, and SuccessShowAd
		// plays it again.
		switch ( status )
		{
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:
			//エラー処理

			//失敗
			FailedShowAd();

			//エラーログ
			Debug.Log( "" + appID + ":準備が未完了" );
			break;
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARED:
			//エラーではないので、ログに表示させる程度にしておく
			//メッセージではない
			Debug.Log( "" + appID + ":準備完了(" + adNetworkKey + ")" );
			break;
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_START:
			//BGMを停止する
			Singleton<SoundManager>.Instance.StopBGM();

			//ログ流し
			Debug.Log( "" + appID + ":再生開始" );
			break;
			
		// Finishing playback does not continue the game; that waits for CLOSE.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_FINISH:
			//ログ流し
			Debug.Log( "" + appID + ":再生完了" );
			break;
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_FAILED:
			//失敗
			FailedShowAd();

			//ログ流し
			Debug.Log( "" + appID + ":再生失敗" );
			break;
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			//成功
			SuccessShowAd();

			//ログ流し
			Debug.Log( "" + appID + ":閉じる" );
			break;
		}
	}
}
