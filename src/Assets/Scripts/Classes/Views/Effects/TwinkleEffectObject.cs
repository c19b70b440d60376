/*
 * Spins each assigned object 30 degrees around its Y axis every frame, so the spin speed depends
 * on frame rate.
 */
using UnityEngine;

public class TwinkleEffectObject : MonoBehaviour
{
	[SerializeField]
	private GameObject[] m_EffectObjects;

	void Update()
	{
		for(int i=0;i<m_EffectObjects.Length;++i)
		{
			m_EffectObjects[i].transform.Rotate(0,30,0);
		}
	}
}
