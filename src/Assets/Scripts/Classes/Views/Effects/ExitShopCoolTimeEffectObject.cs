/*
 * Bursts a ring of sparkle objects outward from the center and fades them out over about two
 * seconds. StartAnimation spreads the objects' directions evenly around a circle and resets their
 * positions. Update moves each object along its direction while lowering alpha. Deactivating the
 * object both ends the effect and makes IsAnimation false.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Util;
using Define;


public class ExitShopCoolTimeEffectObject : MonoBehaviour
{
	//インスペクタ表示用
	[SerializeField]
	private List<GameObject> m_TwinkleObjects = null;
	private const float MOVE_SPEED = 0.8f;
	private Vector3[] m_MoveForces;
	private float m_Ratio;

	/// <summary>
	/// エフェクトが流れている最中か？
	/// </summary>
	/// <returns><c>true</c>、流れている最中です。<c>false</c>流れていません。</returns>
	public bool IsAnimation()
	{
		return gameObject.activeSelf;
	}

	/// <summary>
	/// エフェクトスタートです。
	/// </summary>
	public void StartAnimation()
	{
		//最初の１回だけ移動ベクトル用の配列を確保する
		if (m_MoveForces == null)
		{
			// Sized from the list count on the first start only, so the list must not grow
			// afterwards.
			m_MoveForces = new Vector3[m_TwinkleObjects.Count];
		}

		gameObject.SetActive(true);
		m_Ratio = 0.0f;
		//360度中何度なのかを求める
		float rad = Mathf.PI / (m_TwinkleObjects.Count * 0.5f);

		for (int i = 0; i < m_TwinkleObjects.Count; i++)
		{
			//移動ベクトルを求める
			float dx = Mathf.Cos(rad * i) * MOVE_SPEED;
			float dy = Mathf.Sin(rad * i) * MOVE_SPEED;
			m_MoveForces[i] = new Vector3(dx,dy,0);

			//動かすオブジェの座標を初期化します
			m_TwinkleObjects[i].transform.localPosition = Vector3.zero;

		}


	}

	/// <summary>
	/// オブジェを動かしつつ色を消していきます
	/// </summary>
	/// <param name="obj"></param>
	private void MoveAndTransimissionToObject(GameObject obj,int num)
	{
		// Moves in world position, scaled by deltaTime, at 0.8 units per second.
		obj.transform.position += Time.deltaTime * m_MoveForces[num];
		Color color = new Color(1, 1, 1);
		color.a = Lerp.EaseInExpo(m_Ratio, 1.0f,0.0f);
		obj.GetComponent<Image>().color = color;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		// Adds half of deltaTime, so the ratio reaches 1 and the object hides after about 2
		// seconds.
		m_Ratio += Time.deltaTime * 0.5f;
		for(int i =0;i< m_TwinkleObjects.Count;i++)
		{
			MoveAndTransimissionToObject(m_TwinkleObjects[i],i);
		}
		
		if (m_Ratio >= 1.0f)
		{
			gameObject.SetActive(false);
		}
	}
}
