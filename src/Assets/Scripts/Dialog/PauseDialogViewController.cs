/*
 * Runs the in-game pause dialog with resume, save-and-quit and help choices. Init must supply the
 * quit callback first, or the quit button does nothing. Show pushes a back-key callback and Hide
 * pops it. Help hides the dialog and has the help dialog call Show again when it closes, which
 * keeps the push and pop paired.
 */
using System;
using MasterData;
using UnityEngine;
using UnityEngine.UI;

public class PauseDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_Dialog;

	[SerializeField]
	private GameObject[] m_ButtonList;

	[SerializeField]
	private Text m_ResumeText;

	[SerializeField]
	private Text m_QuitText;

	[SerializeField]
	private Text m_HelpText;

	private Action m_GameQuitCallback;

	public void Init(Action gameQuitCallback)
	{
		this.m_GameQuitCallback = gameQuitCallback;
	}

	public void Show()
	{
		// Resets the dialog position on every Show.
		this.m_Dialog.SetPosition(Vector3.zero);
		// The back key resumes the game.
		Singleton<GameSystem>.Instance.PushBackKeyCallback(delegate
		{
			this.OnClickResume();
		});
		this.m_ResumeText.text = TextResources.GetByKey("GAME_MENU_RESUME");
		this.m_ResumeText.font = Singleton<ResourceManager>.Instance.GetFont();
		this.m_QuitText.text = TextResources.GetByKey("SAVE_AND_QUIT_BUTTON");
		this.m_QuitText.font = Singleton<ResourceManager>.Instance.GetFont();
		this.m_HelpText.text = TextResources.GetByKey("GAME_MENU_HELP");
		this.m_HelpText.font = Singleton<ResourceManager>.Instance.GetFont();
		this.m_Dialog.Show(null);
	}

	public void Hide()
	{
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		this.m_Dialog.Hide();
	}

	public bool IsShow()
	{
		return base.gameObject.activeSelf;
	}

	public void OnClickResume()
	{
		// The BGM restarts before the click sound, and the game resumes only after the dialog has
		// been hidden.
		Singleton<SoundManager>.Instance.PlayBGM();
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
		this.Hide();
		Singleton<TapjoyManager>.Instance.Tracking("pause", "pause-resume", 1L);
		Singleton<GameSystem>.Instance.Resume();
	}

	public void OnClickQuit()
	{
		// Returns before any sound or hide, so the dialog stays open if Init was never called.
		if (this.m_GameQuitCallback == null)
		{
			return;
		}
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
		this.Hide();
		// Record data is saved before the confirmation dialog appears. The quit callback runs only
		// when that dialog reports back, and every back-key callback is cleared after it.
		Singleton<GameSystem>.Instance.SaveGameRecordData();
		Singleton<DialogManager>.Instance.MessageDialogViewController.ShowSaveGameDataSimpleDialog(delegate
		{
			this.m_GameQuitCallback();
			Singleton<GameSystem>.Instance.ClearBackKeyCallback();
		});
		Singleton<TapjoyManager>.Instance.Tracking("pause", "pause-quit", 1L);
	}

	public void OnClickHelp()
	{
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
		this.Hide();
		Singleton<DialogManager>.Instance.HelpDialogViewController.ShowInGame(delegate
		{
			this.Show();
		});
	}
}
