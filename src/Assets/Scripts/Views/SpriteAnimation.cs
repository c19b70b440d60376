using UnityEngine;
using UnityEngine.UI;

// スプライトを順に切り替えるアニメーション
public class SpriteAnimation : MonoBehaviour
{
	[SerializeField]
	private Image m_Image = null;
	[SerializeField]
	private Sprite[] m_Sprites = null;

	private bool m_IsLoop;
	private bool m_IsPlay;
	private float m_AnimationFrame;

	// アニメーション開始
	public void StartAnimation( bool loop )
	{
		m_IsLoop = loop;
		m_IsPlay = true;
		m_AnimationFrame = 0f;
		m_Image.sprite = m_Sprites[0];
		m_Image.SetNativeSize();
	}

	// 終わったか？
	public bool IsFinished()
	{
		return !m_IsPlay;
	}

	void Update()
	{
		if ( !m_IsPlay )
		{
			return;
		}

		m_AnimationFrame += Singleton<GameSystem>.Instance.GetAnimationFrameRate();

		if ( m_AnimationFrame >= m_Sprites.Length )
		{
			// ループしない場合は最後の絵で止める
			if ( !m_IsLoop )
			{
				m_IsPlay = false;
				return;
			}
			m_AnimationFrame %= m_Sprites.Length;
		}
		m_Image.sprite = m_Sprites[(int)m_AnimationFrame];
		m_Image.SetNativeSize();
	}
}
