/*
 * Holds the in-game Gimic slots and a bonus marker, which Awake hides. SetBuyGimicObject puts a
 * bought Gimic in the first free slot.
 */
using UnityEngine;

// ゲーム中のギミック選択枠
public class GimicSelectViewController : MonoBehaviour
{
	[SerializeField]
	private GimicSelectObject[] m_GimicSelectObjects = null;
	[SerializeField]
	private GameObject m_BonusObject = null;

	void Awake()
	{
		m_BonusObject.SetActive( false );
	}

	public GimicSelectObject GetGimicSelectObject( int position )
	{
		return m_GimicSelectObjects[position];
	}

	// ボーナスの表示
	public void SetActiveBonusObject( bool isActive )
	{
		m_BonusObject.SetActive( isActive );
	}

	// 買ったギミックを空いている枠に置く
	public void SetBuyGimicObject( int gimicId, int count )
	{
		// The scan starts at slot 0; when no slot is free, the call does nothing.
		for ( int i = 0; i < m_GimicSelectObjects.Length; i++ )
		{
			if ( m_GimicSelectObjects[i].IsEmpty() )
			{
				m_GimicSelectObjects[i].SetGimic( gimicId, count );
				return;
			}
		}
	}
}
