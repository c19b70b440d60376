/*
 * Shows a two-frame bomb sprite at a given position and then hides itself. StartAnimation sets the
 * first sprite and activates the object. One frame later Update resets the counters, then advances
 * a fractional frame counter by the game's animation frame rate each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombEffectObject : MonoBehaviour
{

	// 内部で利用しているステート
	public enum STATE
	{
		NONE,
		BOMB_INIT,
		BOMB_LOOP
		
	}
	[SerializeField]
	private Sprite[] m_BombSprites = null;
	[SerializeField]
	private Image m_BombImage = null;
	private STATE m_State = STATE.NONE;
	private float m_AnimationFrame;
	private int m_AnimationIndex;



    // 初期化
    public void Init()
    {
        this.gameObject.SetActive(false);
    }

	//======================================================
	// エフェクト処理
	//======================================================
	public void StartAnimation(Vector3 position)
	{
		this.transform.position = position;
		m_BombImage.sprite = m_BombSprites[0];
		m_BombImage.SetNativeSize();
		this.gameObject.SetActive(true);
		ChangeState(STATE.BOMB_INIT);
	}



	//======================================================
	// 判定系処理
	//======================================================
	/// <summary>
	/// アニメーション中か？
	/// </summary>
	public bool IsAnimation()
	{
		// True from StartAnimation until the loop deactivates the object.
		return !(m_State == STATE.NONE);
	}

	void Update()
	{
		switch (m_State)
		{
			case STATE.BOMB_INIT:
				m_AnimationFrame = 0;
				m_AnimationIndex = 0;
				ChangeState(STATE.BOMB_LOOP);
				break;
				
			case STATE.BOMB_LOOP:

				m_AnimationFrame += Singleton<GameSystem>.Instance.GetAnimationFrameRate();
				// Truncating and taking modulo 2 picks sprite 0 or 1; for example, a counter of
				// 1.4 shows sprite 1.
				m_AnimationIndex = (int)m_AnimationFrame % 2;

				// Once the counter reaches 2 the effect ends before drawing, so m_BombSprites
				// needs at least two entries.
				if (m_AnimationFrame >=2)
				{
					this.gameObject.SetActive(false);
					ChangeState(STATE.NONE);
					return;
				}
				m_BombImage.sprite = m_BombSprites[m_AnimationIndex];
				m_BombImage.SetNativeSize();

				break;
		}
	}
	
	private void ChangeState(STATE state)
	{
		m_State = state;
	}
}
