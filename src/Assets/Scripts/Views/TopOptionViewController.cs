/*
 * Options panel that slides up from below the screen and offers sound toggling, a language dialog,
 * credits, the privacy policy page and the tutorial, then slides back down when closed. Show fills
 * the labels and sound icons, places the panel off-screen, activates it and pushes a back-key
 * handler, after which Update eases the position toward the visible spot. Closing goes through
 * OnClickCloseButton, which calls Hide to run the caller's hide callback and start the slide-down,
 * then pops the handler pushed by Show. The panel deactivates itself when the slide-down ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopOptionViewController : MonoBehaviour
{
    [SerializeField]
    GameObject m_BackButton = null;

    [SerializeField]
    GameObject m_SoundButtonObject = null;
    [SerializeField]
    GameObject m_CreditButtonObject = null;
    [SerializeField]
    GameObject m_LanguageButtonObject = null;
    [SerializeField]
    GameObject m_PrivacyPolicyButtonObject = null;
    [SerializeField]
    GameObject m_ConfirmJewelButtonObject = null;

    [SerializeField]
    Image m_SoundOnImage = null;
    [SerializeField]
    Image m_SoundOffImage = null;

    [SerializeField]
    Text m_SoundButtonText = null;
    [SerializeField]
    Text m_LanguageButtonText = null;
    [SerializeField]
    Text m_CreditButtonText = null;
    [SerializeField]
    Text m_PrivacyPolicyButtonText = null;
    [SerializeField]
    Text m_ConfirmJewelButtonText = null;
    
    [SerializeField]
    Text m_UserIdText = null;
    [SerializeField]
    Text m_VersionText = null;

    /// <summary>
    /// Both are set by Show: the how-to-play callback receives the tutorial id, and the hide
    /// callback runs when closing starts, before the slide-down.
    /// </summary>
    Action<int> m_CallbackHowToPlay = null;
    Action m_CallbackHide = null;

    public enum STATE
    {
        NONE,
        SHOW_INIT,
        SHOW_LOOP,
        HIDE_INIT,
        HIDE_LOOP,
        FINISH,
    }

    STATE m_State = STATE.NONE;

    readonly Vector3 SHOW_POSITION = Vector3.zero;
    /// <summary>
    /// The hidden spot is 1200 units below the visible one, and both slides move between these two
    /// points.
    /// </summary>
    readonly Vector3 HIDE_POSITION = new Vector3(0,-1200,0);

    /// <summary>
    /// The ratio grows by deltaTime*4, so each slide takes about 0.25 seconds at any frame rate.
    /// </summary>
    readonly float SPEED = 4f;

    float m_Ratio;

    void ChangeState(STATE state)
    {
        m_State = state;
    }
    
    /// <summary>
    /// Returns whether the object is active, so this stays true during the slide-down and turns
    /// false only when HIDE_LOOP finishes.
    /// </summary>
    public bool IsShow()
    {
        return this.gameObject.activeSelf;
    }

    void Update()
    {
        switch(m_State)
        {
        case STATE.SHOW_INIT:
            m_Ratio = 0f;
            ChangeState( STATE.SHOW_LOOP );
            break;
        case STATE.SHOW_LOOP:
            // At 60 fps the ratio grows by about 0.067 per frame and reaches 1 after 15 frames;
            // clamping to 1 makes the last frame land exactly on the target.
            m_Ratio += Time.deltaTime*SPEED;
            if(m_Ratio >= 1f)
            {
                m_Ratio = 1.0f;
                ChangeState( STATE.FINISH );
            }
            this.transform.localPosition = Util.Lerp.EaseOutQuad(m_Ratio,HIDE_POSITION,SHOW_POSITION);
            break;
        case STATE.HIDE_INIT:
            m_Ratio = 0f;
            ChangeState( STATE.HIDE_LOOP );
            break;
        case STATE.HIDE_LOOP:
            m_Ratio += Time.deltaTime*SPEED;
            if(m_Ratio >= 1f)
            {
                m_Ratio = 1.0f;
                ChangeState( STATE.FINISH );
                // Deactivating the object stops Update, so the FINISH state holds until the next
                // Show.
                this.gameObject.SetActive(false);
            }
            this.transform.localPosition = Util.Lerp.EaseOutQuad(m_Ratio,SHOW_POSITION,HIDE_POSITION);            
            break;
        }
    }

    public void Show(Action<int> callbackHowToPlay,Action callbackHide)
    {
        // The confirm button and user id text are hidden on every show, although UpdateText still
        // fills their text.
        m_ConfirmJewelButtonObject.gameObject.SetActive(false);
        m_UserIdText.gameObject.SetActive(false);
    
        m_CallbackHowToPlay = callbackHowToPlay;
        m_CallbackHide = callbackHide;

        SetSoundButton();
        
        UpdateText();

        // Placing the panel off-screen before activating it keeps the first frame from showing it
        // at its final spot.
        this.transform.localPosition = HIDE_POSITION;

        this.gameObject.SetActive(true);
        
        ChangeState( STATE.SHOW_INIT );

        // Pairs with PopBackKeyCallback in OnClickCloseButton, so the back key closes the panel
        // through the same guarded path as the close button.
        Singleton<GameSystem>.Instance.PushBackKeyCallback(()=>
        {
            this.OnClickCloseButton();
        });
    }
    
    public void UpdateText()
    {
        // Public, so labels and fonts can be refreshed from the current text resources while the
        // panel is open.
        m_SoundButtonText.text = MasterData.TextResources.GetByKey("OPTION_SOUND");
        m_SoundButtonText.font = Singleton<ResourceManager>.Instance.GetFont();

        m_LanguageButtonText.text = MasterData.TextResources.GetByKey("OPTION_LANGUAGE");
        m_LanguageButtonText.font = Singleton<ResourceManager>.Instance.GetFont();

        m_CreditButtonText.text = MasterData.TextResources.GetByKey("OPTION_CREDIT");
        m_CreditButtonText.font = Singleton<ResourceManager>.Instance.GetFont();

        m_PrivacyPolicyButtonText.text = MasterData.TextResources.GetByKey("OPTION_PRIVACY_POLICY");
        m_PrivacyPolicyButtonText.font = Singleton<ResourceManager>.Instance.GetFont();

        m_ConfirmJewelButtonText.text = MasterData.TextResources.GetByKey("OPTION_CONFIRM");
        m_ConfirmJewelButtonText.font = Singleton<ResourceManager>.Instance.GetFont();

        m_UserIdText.text = string.Format("ID:{0}", Singleton<GameSystem>.Instance.GetUserData().Name);
        m_VersionText.text = string.Format("v{0}", "1.0.6");
    }

    public void Hide()
    {
        // Hide does not pop the back-key handler; only OnClickCloseButton does, so calling Hide
        // directly leaves Show's handler registered.
        if(m_CallbackHide != null)
        {
            m_CallbackHide.Invoke();
        }
        // Snaps to the visible spot so the slide-down starts from a known point, even if the
        // slide-up had not finished.
        this.transform.localPosition = SHOW_POSITION;
        ChangeState( STATE.HIDE_INIT );
    }
    
    void SetSoundButton()
    {
        // A value of 1 shows the on icon and 0 shows the off icon; any other value hides both.
        int soundState = Singleton<GameSystem>.Instance.GetUserData().SoundSetting;

        m_SoundOnImage.gameObject.SetActive(soundState==1);
        m_SoundOffImage.gameObject.SetActive(soundState==0);
    }

    public void OnClickCloseButton()
    {
        // Ignores further close presses during the slide-down, so the hide callback and the
        // handler pop run once per close.
        if(m_State == STATE.HIDE_INIT || m_State == STATE.HIDE_LOOP)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_2_CLICK_CLOSE,0.5f);

        this.Hide();
        
        Singleton<GameSystem>.Instance.PopBackKeyCallback();
    }

    public void OnClickSoundButton()
    {
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON,0.5f);

        // Toggles the stored value: 0 becomes 1, and any non-zero value becomes 0.
        int soundState = Singleton<GameSystem>.Instance.GetUserData().SoundSetting;
        if(soundState == 0)
        {
            Singleton<TapjoyManager>.Instance.Tracking("option","option-total","sound_on");
            soundState = 1;
        }
        else
        {
            Singleton<TapjoyManager>.Instance.Tracking("option","option-total","sound_off");
            soundState = 0;
        }

        // The new setting is saved before it is applied to the sound manager, and the icons are
        // then refreshed to match.
        Singleton<GameSystem>.Instance.GetUserData().SoundSetting = soundState;
        Singleton<GameSystem>.Instance.SaveUserData();
       
        Singleton<SoundManager>.Instance.SoundOnOff(soundState==1);

        SetSoundButton();
    }

    public void OnClickChangeLanguage()
    {
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON,0.5f);
        
    	Singleton<DialogManager>.Instance.ChangeLanguageDialog.Show();

        Singleton<TapjoyManager>.Instance.Tracking("option","option-total","language");
    }

    public void OnClickHowToPlay()
    {
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON,0.5f);

        // With no callback the press only plays the click sound; with one, tutorial mode is set
        // and the tutorial manager initialised before 9001 is passed to the caller.
        if(m_CallbackHowToPlay != null)
        {

            Singleton<TapjoyManager>.Instance.Tracking("option","option-total","tutorial");
            Singleton<GameSystem>.Instance.IsTutorial = true;
            Singleton<TutorialManager>.Instance.Init();
            m_CallbackHowToPlay(9001);
        }
    }

    public void OnClickCredit()
    {
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON,0.5f);

        Singleton<TapjoyManager>.Instance.Tracking("option","option-total","credit");

        Singleton<DialogManager>.Instance.CreditDialog.Show();
    }
    
    public void OnClickPrivacyPolicy()
    {
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON,0.5f);
        
        Singleton<TapjoyManager>.Instance.Tracking("option","option-total","privacy_policy");

        Singleton<WebViewManager>.Instance.ShowPrivacy();
    }

    public void OnClickConfirmJewel()
    {
    }

}
