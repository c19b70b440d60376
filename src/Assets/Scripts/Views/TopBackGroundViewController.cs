/*
 * Hides one Text at Awake; ShowDescription sets its text and ResourceManager's current font before
 * activating it, while HideDescription only deactivates it and keeps both.
 */
using UnityEngine;
using UnityEngine.UI;

// タイトル画面の背景 (NPCの説明)
public class TopBackGroundViewController : MonoBehaviour
{
	[SerializeField]
	private Text m_DescriptionText = null;

	void Awake()
	{
		m_DescriptionText.gameObject.SetActive( false );
	}

	public void ShowDescription( string text )
	{
		m_DescriptionText.text = text;
		m_DescriptionText.font = Singleton<ResourceManager>.Instance.GetFont();
		m_DescriptionText.gameObject.SetActive( true );
	}

	public void HideDescription()
	{
		m_DescriptionText.gameObject.SetActive( false );
	}
}
