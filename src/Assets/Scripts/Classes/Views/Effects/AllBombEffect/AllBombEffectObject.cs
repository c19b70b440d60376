/*
 * Plays a full-screen bomb effect. StartBomb sets a flash image to full alpha and activates the
 * object, the next Update starts every sprite animation, and later frames fade the flash out. The
 * object deactivates and returns to NONE only once every sprite animation reports finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllBombEffectObject : MonoBehaviour
{
	// 内部で利用しているステート
	public enum STATE
	{
		NONE,
		BOMB_EFFECT_INIT,
		BOMB_EFFECT_LOOP
	}
	
	[SerializeField]
	private Image m_FlashImage = null;
	[SerializeField]
	private SpriteAnimation[] m_BombEffectImages = null;
	private STATE m_State = STATE.NONE;
	private float m_Ratio;



    // 初期化
    public void Init()
    {
        this.gameObject.SetActive(false);
    }


	public void StartBomb()
	{
		var color = m_FlashImage.color;
		color.a = 1;
		m_FlashImage.color = color;
		this.gameObject.SetActive(true);
		ChangeState(STATE.BOMB_EFFECT_INIT);
	}

	void Update()
	{
		switch (m_State)
		{
			case STATE.BOMB_EFFECT_INIT:
				m_Ratio = 0.0f;
				for (int i = 0; i < m_BombEffectImages.Length; i++)
				{
					m_BombEffectImages[i].StartAnimation(false);
				}
				ChangeState(STATE.BOMB_EFFECT_LOOP);
				break;
				
			case STATE.BOMB_EFFECT_LOOP:
				// Doubling deltaTime makes the flash fade reach 0 after 0.5 seconds.
				m_Ratio += Time.deltaTime*2.0f;
				if (m_Ratio >= 1.0f)
				{
					m_Ratio = 1.0f;
				}
				var color = m_FlashImage.color;
				color.a = Util.Lerp.EaseOutQuad(m_Ratio, 1.0f, 0.0f);
				m_FlashImage.color = color;


				for (int i = 0; i < m_BombEffectImages.Length; i++)
				{
					// Any unfinished animation ends this frame's Update early, so the object stays
					// active until all are done; an empty array finishes on the first loop frame.
					if (!m_BombEffectImages[i].IsFinished())
					{
						return;
					}
				}
				this.gameObject.SetActive(false);
				ChangeState(STATE.NONE);
				break;
		}
	}
	
	private void ChangeState(STATE state)
	{
		m_State = state;
	}




}
