/*
 * Steps an Image's sprite through an array at GameSystem's animation rate. Play sets the frames,
 * and Update advances a fractional frame counter and then either wraps or stops.
 */
using UnityEngine;
using UnityEngine.UI;

// スプライトを順に切り替えるアニメーション
public class SpriteAnimation : MonoBehaviour
{
	[SerializeField]
	private Image m_Image = null;
	[SerializeField]
	private Sprite[] m_Sprites = null;

	private Sprite[] m_PlaySprites;
	private bool m_IsLoop;
	private bool m_IsPlay;
	private float m_AnimationFrame;

	// アニメーション開始
	public void StartAnimation( bool loop )
	{
		Play( m_Sprites, loop );
	}

	// 絵を指定して開始 (null なら止める)
	protected void Play( Sprite[] sprites, bool loop )
	{
		m_PlaySprites = sprites;
		m_IsLoop = loop;
		m_IsPlay = sprites != null;
		m_AnimationFrame = 0f;
		if ( m_IsPlay )
		{
			m_Image.sprite = sprites[0];
			m_Image.SetNativeSize();
		}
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

		// For example, with 4 sprites and a counter of 4.3, looping wraps to 0.3 and shows sprite
		// 0. Without looping, play stops and the sprite already shown stays.
		if ( m_AnimationFrame >= m_PlaySprites.Length )
		{
			// ループしない場合は最後の絵で止める
			if ( !m_IsLoop )
			{
				m_IsPlay = false;
				return;
			}
			m_AnimationFrame %= m_PlaySprites.Length;
		}
		m_Image.sprite = m_PlaySprites[(int)m_AnimationFrame];
		m_Image.SetNativeSize();
	}
}
