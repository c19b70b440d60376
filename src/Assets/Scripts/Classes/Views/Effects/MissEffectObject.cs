/*
 * Pops a MISS text that rises 30 units over one second and then hides. Init must run first,
 * because it caches the transform the start methods write to. A start method places the text and
 * enters EFFECT_INIT, which resets progress on the next frame before the linear rise. IsFinished
 * lets a controller reuse the object once it is idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissEffectObject : MonoBehaviour
{
	// 内部で利用しているステート
	public enum STATE
	{
		NONE,
		EFFECT_INIT,
		EFFECT_LOOP
		
	}

	[SerializeField]
	private Text m_MissText = null;
	private Transform m_ThisTransform;
	private Vector3 m_StartPosition;
	private Vector3 m_EndPosition;
	private STATE m_State = STATE.NONE;
	private float m_EffectRatio;

	public void Init()
	{
		m_ThisTransform = this.transform;

		m_MissText.text = "MISS";

		m_EffectRatio = 0.0f;
		m_StartPosition = Vector3.zero;
		m_EndPosition = Vector3.zero;
		
		gameObject.SetActive(false);
		ChangeState(STATE.NONE);
	}

	void Update ()
	{
		switch (m_State)
		{
			case STATE.EFFECT_INIT:
				m_EffectRatio = 0.0f;
				ChangeState(STATE.EFFECT_LOOP);
				break;
				
			case STATE.EFFECT_LOOP:

				// Time-based, so the rise lasts one second; clamping to 1 makes the final frame
				// land exactly on the end point.
				m_EffectRatio += Time.deltaTime;
				if (m_EffectRatio >= 1.0f)
				{
					m_EffectRatio = 1.0f;
					ChangeState(STATE.NONE);
					gameObject.SetActive(false);
				}
				m_ThisTransform.localPosition = Util.Lerp.Linear(m_EffectRatio, m_StartPosition, m_EndPosition);
				break;
			
		}
	}

	public void StartAnimation(Vector3 position)
	{
		m_StartPosition = position;
		m_EndPosition = position + new Vector3(0,30.0f,0);
		m_ThisTransform.localPosition = m_StartPosition;
		
		gameObject.SetActive(true);
		ChangeState(STATE.EFFECT_INIT);
	}

	public void StartAnimationForDestination(Vector3 position)
	{
		// Places the text 30 units to the right of the given point and raises it 30 units from
		// there.
		m_StartPosition = position + new Vector3(30.0f, 0, 0);
		m_EndPosition = position + new Vector3(30.0f, 30.0f, 0);
		m_ThisTransform.localPosition = m_StartPosition;
		gameObject.SetActive(true);
		ChangeState(STATE.EFFECT_INIT);
	}

	public bool IsFinished()
	{
		return m_State == STATE.NONE;
	}

	private void ChangeState(STATE state)
	{
		m_State = state;
	}
}
