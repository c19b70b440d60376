/*
 * Keeps the game-wide state for the session. It loads and saves three JSON files in
 * persistentDataPath: the user data, the user's records and the current game record. Awake loads
 * all three, and nothing is written until a caller asks for a save. It also handles jewel balance
 * changes, this game's life count and the jewels spent before it starts. Alongside that it keeps
 * an Android back-key callback stack and helpers for animation timing, font size and the names
 * used for new-record screenshots.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

// ゲーム全体の管理
public class GameSystem : Singleton<GameSystem>
{
	// 保存ファイル
	private const string USER_DATA_FILE_NAME = "UserData.json";
	private const string USER_RECORD_DATA_FILE_NAME = "UserRecordData.json";
	private const string GAME_RECORD_DATA_FILE_NAME = "GameRecordData.json";

	// ストアページ
	private const string PUBLIC_URL = "https://play.google.com/store/apps/details?id=com.example.puzzlegame";

	// 新記録のスクリーンショット
	private const string SCREENSHOT_FILE_NAME_NEW_RECORD = "ScreenShotNewRecord.png";
	private const string S3_PUBLIC_URL = "https://www.studio.example/new_record/";

	// 1秒あたりのアニメーションのコマ数
	private const float ANIMATION_FRAME_PER_SECOND = 10f;

	// 初期ライフ
	private const int DEFAULT_LIFE = 3;

	private UserData m_UserData;
	private UserRecordData m_UserRecordData;
	private GameRecordData m_GameRecordData;

	private int m_UseJewelBeforeGameStart = 0;
	private int m_Life = DEFAULT_LIFE;
	private string m_S3KeyNameNewRecord = string.Empty;

	// バックキー
	private Stack<Action> m_BackKeyCallbacks = new Stack<Action>();

	// チュートリアル中か
	public bool IsTutorial { get; set; }

	void Awake()
	{
		m_UserData = Load<UserData>( USER_DATA_FILE_NAME );
		LoadGameRecordData();
	}

	void Update()
	{
		// Androidのバックキー
		if ( Input.GetKeyDown( KeyCode.Escape ) && m_BackKeyCallbacks.Count > 0 )
		{
			// Only the top callback runs, and it is not popped here; the dialogs shown pop it in
			// their close handlers, so the innermost open dialog closes first.
			m_BackKeyCallbacks.Peek()();
		}
	}

	//======================================================
	// セーブ、ロード
	//======================================================
	private T Load<T>( string fileName ) where T : new()
	{
		string path = Application.persistentDataPath + "/" + fileName;
		if ( File.Exists( path ) == false )
		{
			// A missing file gives a fresh default object, as on first launch.
			return new T();
		}
		return JsonReader.Deserialize<T>( File.ReadAllText( path ) );
	}

	private void Save( string fileName, object data )
	{
		File.WriteAllText( Application.persistentDataPath + "/" + fileName, JsonWriter.Serialize( data ) );
	}

	public UserData GetUserData()				{ return m_UserData; }
	public UserRecordData GetUserRecordData()	{ return m_UserRecordData; }
	public GameRecordData GetGameRecordData()	{ return m_GameRecordData; }

	public void SaveUserData()
	{
		Save( USER_DATA_FILE_NAME, m_UserData );
	}

	public void SaveGameRecordData()
	{
		Save( USER_RECORD_DATA_FILE_NAME, m_UserRecordData );
		Save( GAME_RECORD_DATA_FILE_NAME, m_GameRecordData );
	}

	public void SaveData()
	{
		SaveUserData();
		SaveGameRecordData();
	}

	// 記録を保存したものに戻す
	public void LoadGameRecordData()
	{
		// Reloading throws away unsaved in-memory changes to both records; a file that was never
		// saved gives a new default object.
		m_UserRecordData = Load<UserRecordData>( USER_RECORD_DATA_FILE_NAME );
		m_GameRecordData = Load<GameRecordData>( GAME_RECORD_DATA_FILE_NAME );
	}

	//======================================================
	// ジュエル
	//======================================================
	public int GetJewel()
	{
		return m_UserData.Jewel;
	}

	public bool IsEnoughJewel( int jewel )
	{
		return m_UserData.Jewel >= jewel;
	}

	public void UseJewel( int jewel )
	{
		// There is no balance check here; IsEnoughJewel gives that check, and without it the
		// balance can go below zero.
		m_UserData.Jewel -= jewel;
	}

	// 獲得
	public void AddJewel( int jewel )
	{
		m_UserData.Jewel += jewel;
		// Earned jewels also add to the record's total, unlike RecoverJewel, which gives back
		// spent jewels without counting them.
		m_UserRecordData.AddJewelCount( jewel );
	}

	// 使ったものを戻す
	public void RecoverJewel( int jewel )
	{
		m_UserData.Jewel += jewel;
	}

	// ゲーム開始前に使ったジュエル
	public void AddUseJewelBeforeGameStart( int jewel )
	{
		m_UseJewelBeforeGameStart += jewel;
	}

	public int GetUseJewelBeforeGameStart()
	{
		return m_UseJewelBeforeGameStart;
	}

	public void ResetUseJewelBeforeGameStart()
	{
		m_UseJewelBeforeGameStart = 0;
	}

	// コンティニューに必要なジュエル
	public int GetContinueJewel()
	{
		// GetByKey gives 0 when game_defines has no such key.
		return MasterData.GameDefines.GetByKey( "KEY_CONTINUE_JEWEL" );
	}

	// ステージ開始に必要なジュエル (ゲーム開始なのでライフと開始前に使ったジュエルをリセット)
	public int CalcGameStartByStageId( int stageId )
	{
		// Starting a stage resets life to DEFAULT_LIFE and clears the pre-start jewel total. An
		// unknown stageId makes Get return null, and reading .cost then throws.
		m_Life = DEFAULT_LIFE;
		m_UseJewelBeforeGameStart = 0;
		return MasterData.Stages.Get( stageId ).cost;
	}

	//======================================================
	// ライフ
	//======================================================
	public int GetLife()
	{
		return m_Life;
	}

	// 今回のゲームだけハートを一つ増やす
	public void BuyIncreaseLife()
	{
		// The extra life lasts until the next CalcGameStartByStageId resets it, and it is never
		// saved.
		m_Life++;
	}

	//======================================================
	// バックキー
	//======================================================
	public void PushBackKeyCallback( Action callback )
	{
		m_BackKeyCallbacks.Push( callback );
	}

	public void PopBackKeyCallback()
	{
		if ( m_BackKeyCallbacks.Count == 0 )
		{
			return;
		}
		m_BackKeyCallbacks.Pop();
	}

	public void ClearBackKeyCallback()
	{
		m_BackKeyCallbacks.Clear();
	}

	//======================================================
	// その他
	//======================================================
	// ポーズからの再開
	public void Resume()
	{
		Time.timeScale = 1f;
	}

	// このフレームで進めるコマ数
	public float GetAnimationFrameRate()
	{
		// Gives the frames to advance this frame. For example, a 0.02 s delta gives 0.2 frames, so
		// animations run at 10 frames per second at any frame rate.
		return Time.deltaTime * ANIMATION_FRAME_PER_SECOND;
	}

	// 文字が大きい言語か
	public bool IsBigFont()
	{
		// Any other setting, including null, gives false.
		switch ( m_UserData.LanguageSetting )
		{
			case "jp":
			case "zh_cn":
			case "zh_tw":
			case "ko":
				return true;
		}
		return false;
	}

	public string GetPublicUrl()
	{
		return PUBLIC_URL;
	}

	public string GetScreenShotFileNameForNewRecord()
	{
		return SCREENSHOT_FILE_NAME_NEW_RECORD;
	}

	// アップロード先のキーを作る
	public void CreateScreenShotFileNameNewRecord()
	{
		// The key is new_record_ plus the local time to the millisecond. Call this before reading
		// the key or the image URL, which otherwise use an empty key.
		m_S3KeyNameNewRecord = string.Format( "new_record_{0}.png", DateTime.Now.ToString( "yyyyMMddHHmmssfff" ) );
	}

	public string GetS3KeyNameNewRecord()
	{
		return m_S3KeyNameNewRecord;
	}

	public string GetNewRecordImageUrl()
	{
		return S3_PUBLIC_URL + m_S3KeyNameNewRecord;
	}
}
