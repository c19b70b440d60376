/*
 * The result screen, which Awake hides. Show updates the best scores, saves all data and fills the
 * texts. The quit button or the back key then hides the screen and runs the quit callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// リザルト画面
public class ResultViewController : MonoBehaviour
{
	[SerializeField]
	private Text m_ScoreText = null;
	[SerializeField]
	private Text m_MaxScoreText = null;
	[SerializeField]
	private GameObject m_NewRecordObject = null;

	private Action m_CallbackQuit;

	void Awake()
	{
		gameObject.SetActive( false );
	}

	public void Show( Action callbackQuit )
	{
		m_CallbackQuit = callbackQuit;

		GameRecordData gameRecord = Singleton<GameSystem>.Instance.GetGameRecordData();
		UserRecordData userRecord = Singleton<GameSystem>.Instance.GetUserRecordData();
		int score = gameRecord.Score;

		// 最高記録の更新
		bool isNewRecord = userRecord.SetMaxScore( score );
		// The no-continue best changes only for runs with zero continues; a run with one continue
		// updates MaxScore alone.
		if ( gameRecord.ContinueTotalCount == 0 )
		{
			userRecord.SetMaxScoreWithOutContinue( score );
		}
		// All data is saved before the screen shows, so the new records are on disk as soon as the
		// result appears.
		Singleton<GameSystem>.Instance.SaveData();

		m_ScoreText.text = score.ToString();
		m_MaxScoreText.text = userRecord.MaxScore.ToString();
		m_NewRecordObject.SetActive( isNewRecord );

		Singleton<GameSystem>.Instance.PushBackKeyCallback( () =>
		{
			this.OnClickQuit();
		} );

		gameObject.SetActive( true );
	}

	// 終了ボタン
	public void OnClickQuit()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f );

		gameObject.SetActive( false );

		if ( m_CallbackQuit != null )
		{
			m_CallbackQuit();
		}
	}
}
