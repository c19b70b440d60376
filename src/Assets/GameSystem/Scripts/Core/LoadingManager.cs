/*
 * Shows and hides one scene object as a loading indicator; Awake hides it at the start.
 */
using UnityEngine;

// 通信中などのローディング表示
public class LoadingManager : Singleton<LoadingManager>
{
	[SerializeField]
	private GameObject m_LoadingObject = null;

	void Awake()
	{
		m_LoadingObject.SetActive( false );
	}

	public void Show()
	{
		m_LoadingObject.SetActive( true );
	}

	public void Hide()
	{
		m_LoadingObject.SetActive( false );
	}
}
