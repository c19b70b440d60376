using UnityEngine;
using UnityEngine.UI;

// NPCの乗り物のアニメーション
public class NpcVehicleAnimation : MonoBehaviour
{
	public enum STATE
	{
		NONE,
		WAIT,
		TIP,
	}

	[SerializeField]
	private Image m_Image = null;
	[SerializeField]
	private Sprite[] m_WaitSprites = null;
	[SerializeField]
	private Sprite[] m_TipSprites = null;

	private Sprite[] m_Sprites;
	private float m_AnimationFrame;

	// 初期化 (絵はインスペクタで設定したものを使う)
	public void Init( int id, bool isTip )
	{
		ChangeState( STATE.NONE );
	}

	public void ChangeState( STATE state )
	{
		m_AnimationFrame = 0f;
		switch ( state )
		{
			case STATE.WAIT:
				m_Sprites = m_WaitSprites;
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
