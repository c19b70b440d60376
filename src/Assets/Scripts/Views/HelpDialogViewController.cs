/*
 * The how-to-play dialog opened during a game. ShowInGame keeps the close callback and pushes a
 * back-key handler; closing pops that handler, hides the dialog, then runs the callback if one was
 * given.
 */
using System;
using UnityEngine;

// 遊び方ダイアログ
public class HelpDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_Dialog = null;

	private Action m_CallbackClose;

	// ゲーム中から開く
	public void ShowInGame( Action callbackClose )
	{
		m_CallbackClose = callbackClose;

		Singleton<GameSystem>.Instance.PushBackKeyCallback( () =>
		{
			this.OnClickCloseButton();
		} );

		m_Dialog.Show( null );
	}

	public void OnClickCloseButton()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();

		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_2_CLICK_CLOSE, 0.5f );
		m_Dialog.Hide();

		// 閉じた時のコールバック
		if ( m_CallbackClose != null )
		{
			m_CallbackClose();
		}
	}
}
