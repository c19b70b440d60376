/*
 * The language selection dialog. Show pushes a back-key callback, fills the title and opens the
 * dialog; picking a language saves it and closes the dialog, and so does the close button.
 */
using UnityEngine;
using UnityEngine.UI;

// 言語切り替えダイアログ
public class ChangeLanguageDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_Dialog = null;
	[SerializeField]
	private Text m_TitleText = null;

	public void Show()
	{
		Singleton<GameSystem>.Instance.PushBackKeyCallback( () =>
		{
			this.OnClickCloseButton();
		} );

		m_TitleText.text = MasterData.TextResources.GetByKey( "OPTION_LANGUAGE" );
		m_TitleText.font = Singleton<ResourceManager>.Instance.GetFont();

		m_Dialog.Show( null );
	}

	// 言語ボタン (en, jp ...)
	public void OnClickLanguage( string languageKey )
	{
		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f );

		// 言語を変えて保存
		Singleton<GameSystem>.Instance.GetUserData().LanguageSetting = languageKey;
		Singleton<GameSystem>.Instance.SaveUserData();

		// 開いているオプションにも反映
		TopOptionViewController option = FindObjectOfType<TopOptionViewController>();
		if ( option != null )
		{
			option.UpdateText();
		}

		// Each way out pops the callback that Show pushed, so the back key no longer reaches this
		// closed dialog.
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		m_Dialog.Hide();
	}

	public void OnClickCloseButton()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();

		Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_2_CLICK_CLOSE, 0.5f );
		m_Dialog.Hide();
	}
}
