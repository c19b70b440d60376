/*
 * Shows one heart image for each life GameSystem reports.
 */
using UnityEngine;
using UnityEngine.UI;

// ライフ (ハート) 表示
public class LifeViewController : MonoBehaviour
{
	[SerializeField]
	private Image[] m_HeartImages = null;

	void Awake()
	{
		Init();
	}

	// 今のライフ分のハートを出す
	public void Init()
	{
		int life = Singleton<GameSystem>.Instance.GetLife();
		for ( int i = 0; i < m_HeartImages.Length; i++ )
		{
			m_HeartImages[i].gameObject.SetActive( i < life );
		}
	}

	// 最初の空いているハートの場所
	public Vector3 GetEmptyHeartPosition()
	{
		// The heart at index life is the first hidden one; for example, life 2 gives the third
		// heart, and a life equal to the array length is out of range.
		return m_HeartImages[Singleton<GameSystem>.Instance.GetLife()].transform.position;
	}
}
