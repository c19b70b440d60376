using UnityEngine;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class EveryplayManager : Singleton<EveryplayManager>  {

	/// <summary>
	/// 録画中か
	/// </summary>
	private bool m_IsRecording = false;

	/// <summary>
	/// 録画終了したか
	/// </summary>
	private bool m_IsRecordingFinished = false;

	// Use this for initialization
	void Start () {
		// イベントを登録
		Everyplay.RecordingStarted += RecordingStarted;
		// These are static events, so OnDestroy must unsubscribe or the destroyed instance keeps
		// receiving them.
		Everyplay.RecordingStopped += RecordingStopped;
	}

	void OnDestroy () {
		// 登録解除
		Everyplay.RecordingStarted -= RecordingStarted;
		Everyplay.RecordingStopped -= RecordingStopped;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(){
		// The flags are cleared first so that calling Init again starts from a not-recording
		// state.
		m_IsRecording = false;
		m_IsRecordingFinished = false;

		// Everyplay イニシャライズ
		Everyplay.Initialize();

		// 最大録画時間（分）指定
		Everyplay.SetMaxRecordingMinutesLength(2);

		//録画設定指定
		Everyplay.SetLowMemoryDevice(true);

		Debug.Log("C# : Everyplay Initialize");
	}

	/// <summary>
	/// リセット
	/// </summary>
	public void Reset()
	{
		m_IsRecording = false;
		m_IsRecordingFinished = false;
	}

	/// <summary>  
	/// 録画撮影開始
	/// </summary>
	private void RecordingStarted()
	{
		// The flags change only through these event handlers, not when StartRecording or
		// StopRecording is called.
		m_IsRecording = true;
		m_IsRecordingFinished = false;
	}

	/// <summary>  
	/// 録画撮影終了
	/// </summary>
	private void RecordingStopped()
	{
		m_IsRecording = false;
		m_IsRecordingFinished = true;
	}

	/// <summary>  
	/// Everyplayが有効かどうか
	/// </summary>
	public bool IsEnable()
	{
		// 録画を許可していない端末なら処理しない
		if (Everyplay.IsSupported() == false) {
			// Both the platform and recording must be supported; if either check fails, Everyplay
			// counts as disabled.
			return false;
		}

		// 録画可能かどうか
		if (Everyplay.IsRecordingSupported() == false){
			return false;
		}

		return true;
	}

	/// <summary>  
	/// 録画可中かどうか
	/// </summary>
	public bool IsRecording()
	{
		return m_IsRecording;
	}

	/// <summary>  
	/// 録画終了かどうか
	/// </summary>
	public bool IsRecordingFinished()
	{
		return m_IsRecordingFinished;
	}
	/// <summary>  
	/// Everyplayを表示
	/// </summary>
	public void Show()
	{
		Everyplay.Show();
	}

	/// <summary>  
	/// Everyplayをシェアもりで表示
	/// </summary>
	public void ShowShare(int score)
	{
		Everyplay.SetMetadata("score", score);
		Everyplay.ShowSharingModal();
	}

	/// <summary>  
	/// 録画開始
	/// </summary>
	public void StartRecording()
	{
		Everyplay.StartRecording();
	}
	
	/// <summary>  
	/// 録画一時停止
	/// </summary>
	public void PauseRecording()
	{
		Everyplay.PauseRecording();
	}
	
	/// <summary>  
	/// 録画再開
	/// </summary>
	public void ResumeRecording()
	{
		Everyplay.ResumeRecording();
	}

	/// <summary>  
	/// 録画停止
	/// </summary>
	public void StopRecording()
	{
		Everyplay.StopRecording();
	}
}
