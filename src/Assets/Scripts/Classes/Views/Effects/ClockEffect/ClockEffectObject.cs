/*
 * Shows a clock at a position and cycles its hand image once through four sprites, then hides
 * itself. StartAnimation activates the object; on the next frame Update resets the counters, then
 * steps the hand by twice the game's animation frame rate per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockEffectObject : MonoBehaviour
{
	// 内部で利用しているステート
	public enum STATE
	{
		NONE,
		CLOCK_EFFECT_INIT,
		CLOCK_EFFECT_LOOP,
	}

	[SerializeField]
	private Sprite[] m_HandSprites = null;
	[SerializeField]
	private Image m_ClockImage = null;
	[SerializeField]
	private Image m_HandImage = null;

	private STATE m_State = STATE.NONE;

	private float m_AnimationFrame;
	private int m_AnimationIndex;



    // 初期化
    public void Init()
    {
        this.gameObject.SetActive(false);
    }

	public void StartAnimation(Vector3 position)
	{
		this.transform.position = position;
		this.gameObject.SetActive(true);
		ChangeState(STATE.CLOCK_EFFECT_INIT);
	}
	
	void Update()
	{
		switch (m_State)
		{
			case STATE.CLOCK_EFFECT_INIT:
				m_AnimationFrame = 0;
				m_AnimationIndex = 0;
				ChangeState(STATE.CLOCK_EFFECT_LOOP);
				break;
				
			case STATE.CLOCK_EFFECT_LOOP:
				
				m_AnimationFrame += Singleton<GameSystem>.Instance.GetAnimationFrameRate()*2;
				// A counter from 0 to 4 maps to sprites 0 to 3; reaching 4 deactivates the object
				// before the hand is set, so four hand sprites are needed.
				m_AnimationIndex = (int)m_AnimationFrame % 4;
				
				if (m_AnimationFrame >=4)
				{
					this.gameObject.SetActive(false);
					ChangeState(STATE.NONE);
					return;
				}
				m_HandImage.sprite = m_HandSprites[m_AnimationIndex];

				break;
		}
	}
	
	private void ChangeState(STATE state)
	{
		m_State = state;
	}
}
