/*
 * Holds inspector references to debug panels, an ad-failure text and achievement input fields, and
 * defines no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugDialogViewController : MonoBehaviour {
	[SerializeField]
	private GameObject m_TopDebug = null;

	[SerializeField]
	private GameObject m_GameDebug = null;

	[SerializeField]
	private GameObject m_AchievementDebug = null;

	[SerializeField]
	private Text m_AdFailText = null;

	[SerializeField]
	private InputField[] m_AchievementListDebug = null;
}
