/*
 * Instance caches one T and searches the scene again when the cache is null or destroyed. If none
 * exists, it creates a GameObject named after T.
 */
using UnityEngine;

// シングルトン
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance = null;

	public static T Instance
	{
		get
		{
			// 破棄されていたら探し直す
			if ( m_Instance == null )
			{
				m_Instance = FindObjectOfType<T>();

				// シーンに無ければ作る
				if ( m_Instance == null )
				{
					m_Instance = new GameObject( typeof( T ).Name ).AddComponent<T>();
				}
			}
			return m_Instance;
		}
	}
}
