/*
 * Freezes all NPCs by disabling each NpcCharacterAnimation component in the array.
 */
using UnityEngine;

// ゲーム中のNPC
public class NpcViewController : MonoBehaviour
{
	[SerializeField]
	private NpcCharacterAnimation[] m_NpcAnimations = null;

	// 全てのNPCの動きを止める
	public void StopAllNpcAction()
	{
		for ( int i = 0; i < m_NpcAnimations.Length; i++ )
		{
			m_NpcAnimations[i].enabled = false;
		}
	}
}
