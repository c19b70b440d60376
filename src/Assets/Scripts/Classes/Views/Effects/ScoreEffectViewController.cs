/*
 * Pools ScoreEffectObject instances: each start call goes to the first idle object in array order
 * and is dropped if none is idle.
 */
using UnityEngine;

public class ScoreEffectViewController : MonoBehaviour
{

	[SerializeField]
	private ScoreEffectObject[] m_ScoreEffectObject;
	
	public void Init()
	{
		for (int i = 0; i < m_ScoreEffectObject.Length; i++)
		{
			m_ScoreEffectObject[i].Init();
		}
	}

	public void StartAnimation(int score, Vector3 position)
	{
		for (int i = 0; i < m_ScoreEffectObject.Length; i++)
		{
			if (m_ScoreEffectObject[i].IsFinished())
			{
				// Adds 20 units on top of the object's own 20-unit rise, so the text travels from
				// position+20 to position+40.
				m_ScoreEffectObject[i].StartAnimation(score, position + new Vector3(0,20.0f,0));
				break;
			}
		}
	}

	public void StartAnimationForDestination(int score, Vector3 position)
	{
		for (int i = 0; i < m_ScoreEffectObject.Length; i++)
		{
			if(m_ScoreEffectObject[i].IsFinished())
			{
				m_ScoreEffectObject[i].StartAnimationForDestination(score, position);
				break;
			}
		}
	}


	/// <summary>
	/// True only when every pooled object is idle; an empty pool counts as finished.
	/// </summary>
	public bool IsFinished()
	{
		for (int i = 0; i < m_ScoreEffectObject.Length; i++)
		{
			if (!m_ScoreEffectObject[i].IsFinished())
			{
				return false;
			}
		}
		return true;
	}
}
