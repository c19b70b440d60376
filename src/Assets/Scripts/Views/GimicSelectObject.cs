/*
 * One slot that shows a Gimic icon and a count. The slot counts as free while its Gimic id is 0,
 * so SetGimic with id 0 leaves it free.
 */
using UnityEngine;
using UnityEngine.UI;

// ギミック選択の枠
public class GimicSelectObject : MonoBehaviour
{
	[SerializeField]
	private Image m_IconImage = null;
	[SerializeField]
	private Text m_CountText = null;

	private int m_GimicId = 0;

	// ギミックと個数を置く
	public void SetGimic( int gimicId, int count )
	{
		m_GimicId = gimicId;
		m_IconImage.sprite = Singleton<ResourceManager>.Instance.GetGimicIconSprite( gimicId );
		m_CountText.text = count.ToString();
	}

	// 空いているか
	public bool IsEmpty()
	{
		return m_GimicId == 0;
	}
}
