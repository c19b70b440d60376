/*
 * Plays a miss reaction: a brief screen flash plus a MISS text taken from a pool of
 * MissEffectObject instances. Init resets every pooled object and hides the flash. Each start call
 * restarts the flash and hands the position to the first idle object in array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissEffectViewController : MonoBehaviour
{

	[SerializeField]
	private Image m_FlashImage = null;
	[SerializeField]
	private MissEffectObject[] m_MissEffectObject;


	// 内部で利用
	private float m_Ratio;
	private bool m_IsFlash;

	public void Init()
	{
		for (int i = 0; i < m_MissEffectObject.Length; i++)
		{
			m_MissEffectObject[i].Init();
		}
		m_FlashImage.gameObject.SetActive(false);
	}

	private void Update()
	{
		if(m_IsFlash)
		{
			// Five times deltaTime, so the flash lasts 0.2 seconds.
			m_Ratio += Time.deltaTime*5.0f;
			if(m_Ratio>=1.0f)
			{
				m_Ratio = 1.0f;
				m_IsFlash = false;
				m_FlashImage.gameObject.SetActive(false);
			}

			float degree = Util.Lerp.Linear(m_Ratio,0.0f,360.0f);

			// The absolute sine over 0 to 360 degrees rises and falls twice, peaking at 90 and 270
			// degrees, so the flash pulses twice between the 0.0 and 0.3 alpha bounds.
			float w = Mathf.Sin(Mathf.Deg2Rad * degree);

			float a = Util.Lerp.EaseOutQuad(Mathf.Abs(w),0.0f,0.3f);

			var color = m_FlashImage.color;
			color.a = a;
			m_FlashImage.color = color;
		}
	}

	private void InitFlashAnimation()
	{
		var color = m_FlashImage.color;
		color.a = 0.0f;
		m_FlashImage.color = color;
		
		m_IsFlash = true;
		m_Ratio = 0.0f; 
		
		m_FlashImage.gameObject.SetActive(true);
	}
	
	public void StartAnimation(Vector3 position)
	{
		InitFlashAnimation();

		for (int i = 0; i < m_MissEffectObject.Length; i++)
		{
			// If every object is busy, no text appears, though the flash still plays.
			if (m_MissEffectObject[i].IsFinished()==true)
			{
				m_MissEffectObject[i].StartAnimation(position);
				break;
			}
		}
	}

	public void StartAnimationForDestination(Vector3 position)
	{
		InitFlashAnimation();

		for (int i = 0; i < m_MissEffectObject.Length; i++)
		{
			if (m_MissEffectObject[i].IsFinished() == true)
			{
				m_MissEffectObject[i].StartAnimationForDestination(position);
				break;
			}
		}
	}
}
