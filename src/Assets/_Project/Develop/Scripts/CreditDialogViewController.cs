/*
 * Shows the credits dialog and registers a back-key handler that closes it; closing pops that
 * handler, plays a click sound and hides the dialog.
 */
using UnityEngine;

public class CreditDialogViewController : MonoBehaviour {

	[SerializeField]
	private DialogComponent m_Dialog = null;

	[SerializeField]
	private GameObject m_BackButton = null;

	public CreditDialogViewController() {}

	public void Show() {
		GameSystem.Instance.PushBackKeyCallback(() => this.OnClickCloseButton());

		m_Dialog.Show(null);
	}

	/// <summary>
	/// Hide alone does not pop the back-key callback pushed by Show; only OnClickCloseButton does
	/// both.
	/// </summary>
	public void Hide() {
		m_Dialog.Hide();
	}

	public void OnClickCloseButton() {
		GameSystem.Instance.PopBackKeyCallback();

		SoundManager.Instance.PlaySE(SOUNDLIST.SE_2_CLICK_CLOSE, 0.5f);
		this.Hide();
	}
}
