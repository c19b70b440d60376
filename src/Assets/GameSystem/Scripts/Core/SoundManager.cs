/*
 * Plays one looping BGM track and one-shot sound effects on two AudioSources. Awake assigns the
 * clip and mutes both sources unless the saved SoundSetting is 1; playback starts only with
 * PlayBGM.
 */
using UnityEngine;

// 効果音
public enum SOUNDLIST
{
	SE_1_CLICK_BUTTON,
	SE_2_CLICK_CLOSE,
	SE_3_DIALOG_OPEN_CLOSE,
}

public class SoundManager : Singleton<SoundManager>
{
	[SerializeField]
	private AudioSource m_BgmSource = null;
	[SerializeField]
	private AudioSource m_SeSource = null;
	[SerializeField]
	private AudioClip m_BgmClip = null;
	[SerializeField]
	private AudioClip[] m_SeClips = null; // SOUNDLIST順

	void Awake()
	{
		m_BgmSource.clip = m_BgmClip;
		m_BgmSource.loop = true;

		// 設定に従う
		SoundOnOff( Singleton<GameSystem>.Instance.GetUserData().SoundSetting == 1 );
	}

	public void PlaySE( SOUNDLIST se, float volume = 1f )
	{
		// The enum value indexes m_SeClips, so the array must follow SOUNDLIST order; for example,
		// SE_2_CLICK_CLOSE plays m_SeClips[1].
		m_SeSource.PlayOneShot( m_SeClips[ (int)se ], volume );
	}

	public void PlayBGM()
	{
		m_BgmSource.Play();
	}

	public void StopBGM()
	{
		m_BgmSource.Stop();
	}

	// 音のON/OFF
	public void SoundOnOff( bool isOn )
	{
		m_BgmSource.mute = !isOn;
		m_SeSource.mute = !isOn;
	}
}
