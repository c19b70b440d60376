/*
 * Opens and closes a dialog with a pop-in effect. Show plays a sound, activates the dialog (by
 * default also this object and the background) and starts a scale from 0.8 to 1. Update drives the
 * scale with an elastic ease and runs Show's callback when it ends. Hide turns the same objects
 * off. Two flags let callers keep the parent object active or leave the background off.
 */
using UnityEngine;
using UnityEngine.UI;

// ダイアログ用親コンポーネント
public class DialogComponent : MonoBehaviour
{
	[SerializeField]
	private Image		m_BackGroundObject; //背景用のオブジェクト
	[SerializeField]
	private GameObject	m_DialogObject; //ダイアログの為に存在するオブジェクト

	private Transform m_CacheTransform = null;

	// 大きさ用
	private bool	m_IsScale		= false;
	/// <summary>
	/// Progress from 0 to 1. With SCALE_SPEED 2 the animation takes 0.5 s of unscaled time, about
	/// 30 frames at 60 fps.
	/// </summary>
	private float	m_LerpRatio		= 0f;
	private readonly Vector3 SHOW_SCALE = Vector3.one;
	private readonly Vector3 HIDE_SCALE = Vector3.one * 0.8f;
	private readonly float	SCALE_SPEED = 2.0f;

	// 終了時に呼ぶ
	System.Action	m_CallbackAction;

	// 親
	bool			m_IsActiveParent		= false; // 親をアクティブにするか
	/// <summary>
	/// Hide resets this to true, so SetActiveBackGround(false) affects only the next Show.
	/// </summary>
	bool			m_IsActiveBackGround	= true; // 背景をアクティブにするか

	// 有効化
	public void Show( System.Action callback = null )
	{
		//SE再生
		if ( Singleton<SoundManager>.Instance != null )
		{
			Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_3_DIALOG_OPEN_CLOSE, 0.5f );
		}

		m_CacheTransform = m_DialogObject.transform;

		// フラグを立てる
		m_LerpRatio = 0f;
		m_IsScale = true;
		m_CacheTransform.localScale = HIDE_SCALE;

		// アクティブ化
		m_DialogObject.SetActive( true );

		// 親
		if ( m_IsActiveParent == false )
		{
			// When the parent flag is true, Show and Hide leave this object's active state to the
			// caller.
			gameObject.SetActive( true );
		}

		// コールバックの保持
		m_CallbackAction = callback;

		// 背景
		if ( m_BackGroundObject == null )
		{
			return;
		}
		if ( m_IsActiveBackGround == false )
		{
			return;
		}
		m_BackGroundObject.gameObject.SetActive( true );

	}

	// 無効化
	public void Hide()
	{
		// 背景を出すかどうかを初期化する
		m_IsActiveBackGround = true;

		//SE再生
		if ( Singleton<SoundManager>.Instance != null )
		{
			Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_3_DIALOG_OPEN_CLOSE, 0.5f );
		}

		// 非アクティブ化
		m_DialogObject.SetActive( false );
		if ( m_IsActiveParent == false )
		{
			gameObject.SetActive( false );
		}

		// 背景
		if ( m_BackGroundObject == null )
		{
			return;
		}
		m_BackGroundObject.gameObject.SetActive( false );
	}

	// 位置セット
	public void SetPosition( Vector3 localPosition )
	{
		// Cached here as well, because SetPosition can run before the first Show.
		if ( m_CacheTransform == null )
		{
			m_CacheTransform = m_DialogObject.transform;
		}

		m_CacheTransform.localPosition = localPosition;
	}

	// 背景ActiveSelf
	public void SetActiveBackGround( bool isActive )
	{
		m_IsActiveBackGround = isActive;
	}

	// 親ActiveSelf
	public void	SetActiveParent( bool isActive )
	{
		m_IsActiveParent = isActive;
	}

	//更新
	private void Update()
	{
		// スケールを行う場合
		if ( m_IsScale == true )
		{
			// 経過時間取得
			float deltaTime = Time.unscaledDeltaTime;
			
			// 経過時間に応じて加算
			m_LerpRatio += deltaTime * SCALE_SPEED;

			//経過していたら終了
			if ( m_LerpRatio >= 1f )
			{
				//最大値を入れる
				m_LerpRatio = 1f;

				//終了を設定する
				m_IsScale = false;

				//コールバック呼び出し
				if ( m_CallbackAction != null )
				{
					// The callback runs on the frame the ratio reaches 1, just before the final
					// scale is set. Unscaled time keeps the animation running even when the time
					// scale is 0.
					m_CallbackAction();
				}
			}

			//スケールの変更
			m_CacheTransform.localScale = Util.Lerp.EaseOutElastic( m_LerpRatio, HIDE_SCALE, SHOW_SCALE );
		}
	}
}
