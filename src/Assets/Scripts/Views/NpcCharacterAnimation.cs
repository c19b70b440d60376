using UnityEngine;
using UnityEngine.UI;

// NPCキャラクターのアニメーション
public class NpcCharacterAnimation : MonoBehaviour
{
	// 状態 (値はアニメーション番号)
	public enum STATE
	{
		NONE = 0,
		WAIT = 1,
		WALK = 2,
		TIP = 6,
	}

	[SerializeField]
	private Image m_Image = null;
	[SerializeField]
	private Sprite[] m_WaitSprites = null;
	[SerializeField]
	private Sprite[] m_WalkSprites = null;
	[SerializeField]
	private Sprite[] m_TipSprites = null;

	private Sprite[] m_Sprites;
	private float m_AnimationFrame;

	// 初期化 (絵はインスペクタで設定したものを使う)
	public void Init( int id, bool isTip )
	{
		ChangeState( STATE.NONE );
	}

	// 番号で状態変更 (2:歩き 6:TIPのポーズ)
	public void ChangeState( int state )
	{
		ChangeState( (STATE)state );
	}

	public void ChangeState( STATE state )
	{
		m_AnimationFrame = 0f;
		switch ( state )
		{
			case STATE.WAIT:
				m_Sprites = m_WaitSprites;
				break;
			case STATE.WALK:
				m_Sprites = m_WalkSprites;
				break;
			case STATE.TIP:
				m_Sprites = m_TipSprites;
				break;
			default:
				m_Sprites = null;
				return;
		}
		m_Image.sprite = m_Sprites[0];
		m_Image.SetNativeSize();
	}

	void Update()
	{
		if ( m_Sprites == null )
		{
			return;
		}

		m_AnimationFrame += Singleton<GameSystem>.Instance.GetAnimationFrameRate();
		if ( m_AnimationFrame >= m_Sprites.Length )
		{
			m_AnimationFrame %= m_Sprites.Length;
		}
		m_Image.sprite = m_Sprites[(int)m_AnimationFrame];
		m_Image.SetNativeSize();
	}
}
