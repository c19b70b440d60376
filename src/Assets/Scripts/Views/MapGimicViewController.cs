/*
 * Controls the extra guard spot on the map: Awake hides it, SetAddGuardPoint shows it, SetGuard
 * gives it a Gimic icon, and GetAddGuardPosition gives its world position.
 */
using UnityEngine;
using UnityEngine.UI;

// マップ上のギミック (追加ガード)
public class MapGimicViewController : MonoBehaviour
{
	[SerializeField]
	private Image m_AddGuardImage = null;

	void Awake()
	{
		m_AddGuardImage.gameObject.SetActive( false );
	}

	// 追加ガードの場所を出す
	public void SetAddGuardPoint()
	{
		m_AddGuardImage.gameObject.SetActive( true );
	}

	// ガードのギミックを置く
	public void SetGuard( int gimicId )
	{
		m_AddGuardImage.sprite = Singleton<ResourceManager>.Instance.GetGimicIconSprite( gimicId );
	}

	public Vector3 GetAddGuardPosition()
	{
		return m_AddGuardImage.transform.position;
	}
}
