/*
 * Runs a free-jewel bonus dialog with three states. Show opens the box selection. Picking a box
 * rolls a weighted multiplier and opens that box. Confirming then plays a rewarded video, whose
 * close event leads to the final reward screen. Each screen reuses the same UI objects, setting
 * their text, positions and visibility again on every entry. m_BonusNum carries the multiplier
 * across the screens, and Hide turns it into a jewel count or a cancel, depending on m_State. The
 * back key callback pushed on opening is popped in Hide.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.UI;

public class FreeJewelBonusBoxDialogViewController : MonoBehaviour
{
    /// <summary>
    /// SHOW_SELECT is the box choice and BOX_SELECTED follows a pick. SHOWED_AD means the reward is
    /// final. Hide only reports a reward when the state is not SHOW_SELECT.
    /// </summary>
    public enum STATE
    {
        NONE,
        SHOW_SELECT,
        BOX_SELECTED,
        SHOWED_AD,
    }

    [SerializeField] DialogComponent m_Dialog;

    [SerializeField] Sprite[] m_BoxSprites;
    [SerializeField] Sprite[] m_BackGroundSprites;

    [SerializeField] Image m_BackGround;
    [SerializeField] Text m_TitleText;
    [SerializeField] Text m_MessageText;
    [SerializeField] Text m_OkButtonText;
    [SerializeField] Text m_GetJewelText;

    [SerializeField] GameObject m_BoxesParent;
    [SerializeField] Button[] m_BoxButtons;
    [SerializeField] Image[] m_BoxImages;
    [SerializeField] Text[] m_BoxTexts;
    [SerializeField] GameObject m_GetJewelParent;
    [SerializeField] GameObject m_OkButtonParent;
    [SerializeField] GameObject m_CloseButtonParent;
    [SerializeField] GameObject m_EffectParent;
    [SerializeField] GameObject m_LineObject;
    [SerializeField] GameObject m_VideoImageObject;

    Action<int> m_CallbackHide;
    Action m_CallbackCancel;
    /// <summary>
    /// Phase of the box rocking animation, running from 0 up to 1 and wrapping.
    /// </summary>
    float m_Ratio;
    /// <summary>
    /// Reward multiplier in hundredths of the base amount: 100 pays the base and 150 pays one and a
    /// half times it.
    /// </summary>
    int m_BonusNum;
    /// <summary>
    /// True once the final reward is on screen. OK and the back key then close the dialog instead
    /// of starting an ad.
    /// </summary>
    bool m_IsShowAd;
    bool m_IsOpenedBox;
    /// <summary>
    /// Stays -1 until one of the OnClickBox methods sets 0, 1 or 2.
    /// </summary>
    int m_SelectedBoxIndex;

    STATE m_State = STATE.NONE;

    void ChangeState( STATE state )
    {
        m_State = state;
    }

    void Update()
    {
        // After a box is opened the boxes stop rocking and keep their last tilt.
        if ( m_IsOpenedBox ) return;

        // アニメーションを揺らす
        m_Ratio += Time.unscaledDeltaTime * 5;
        // The phase grows by five per unscaled second, so it wraps about every 0.2 s. Unscaled
        // time keeps the boxes moving even when the time scale is zero.
        if ( m_Ratio >= 1f )
        {
            m_Ratio = 0f;
        }
        float progress = Util.Lerp.Linear( m_Ratio, 0f, 180f );
        // The progress value is treated as degrees and converted to radians, so the sine rises
        // from 0 to 1 and falls back to 0 within each cycle.
        float deg = Mathf.Sin( Mathf.PI / 180f*progress );
        for ( int i = 0; i < m_BoxButtons.Length; i++ )
        {
            // 358 and 362 degrees are 2 degrees either side of upright, so each box tilts across
            // that small range.
            m_BoxButtons[i].transform.localRotation = Quaternion.Euler( 0f, 0f, Util.Lerp.Linear( deg, 358f, 362f ) );
        }
    }


    /**
     *  宝箱選択
     */
    public void Show( Action<int> callbackHide, Action callbackCancel )
    {
        // Starting in SHOW_SELECT means closing before any pick reports a cancel, not a reward.
        ChangeState( STATE.SHOW_SELECT );

        m_IsShowAd = false;
        m_IsOpenedBox = false;
        m_SelectedBoxIndex = -1;
        m_CallbackHide = callbackHide;
        m_CallbackCancel = callbackCancel;

        // バックキー
        Singleton<GameSystem>.Instance.PushBackKeyCallback( () =>
        {
            // The flag is read when the key is pressed. Before the final reward the back key acts
            // as close, and afterwards as OK.
            if ( m_IsShowAd )
            {
                OnClickOkButton();
                return;
            }
            OnClickCloseButton();
        } );

        // Returns every box to the closed sprite and makes it clickable again, undoing what
        // ShowOpenBox changed on an earlier showing.
        for ( int i = 0; i < m_BoxButtons.Length; i++ )
        {
            m_BoxTexts[i].gameObject.SetActive( true );
            m_BoxButtons[i].interactable = true;
            m_BoxImages[i].sprite = m_BoxSprites[0];
        }

        m_BackGround.sprite = m_BackGroundSprites[0];
        m_OkButtonText.text = MasterData.TextResources.GetByKey( "COMMON_BUTTON_OK" );
        m_OkButtonText.font = Singleton<ResourceManager>.Instance.GetEnglishFont();
        m_TitleText.text = MasterData.TextResources.GetByKey( "FREE_JEWEL_GET_DIALOG_TITLE" );
        m_TitleText.font = Singleton<ResourceManager>.Instance.GetFont();
        m_MessageText.text = MasterData.TextResources.GetByKey( "FREE_JEWEL_SELECT_BOX_MESSAGE" );
        m_MessageText.font = Singleton<ResourceManager>.Instance.GetFont();
        m_TitleText.transform.localPosition = new Vector3( 0f, 300f, 0f );
        m_MessageText.transform.localPosition = new Vector3( 0f, -270f, 0f );
        m_BoxesParent.transform.localPosition = new Vector3( 0f, 35f, 0f );


        // Big-font mode shrinks the message so longer text still fits.
        m_MessageText.fontSize = 50;
        if ( Singleton<GameSystem>.Instance.IsBigFont() )
        {
            m_MessageText.fontSize = 45;
        }



        m_BoxesParent.SetActive( true );
        m_GetJewelParent.SetActive( false );
        m_OkButtonParent.SetActive( false );
        m_TitleText.gameObject.SetActive( true );
        m_CloseButtonParent.SetActive( true );

        m_EffectParent.SetActive( false );
        m_LineObject.SetActive( true );




        m_Dialog.Show( null );
    }

    /**
     *  即ジェル獲得
     */
    public void ShowImmediatelyGetJewel( int jewel, Action<int> callbackHide )
    {
        // Skips the boxes and goes straight to the final reward, so OK and the back key both just
        // call Hide.
        Singleton<GameSystem>.Instance.PushBackKeyCallback( () =>
        {
            OnClickOkButton();
        } );

        m_IsShowAd = true;
        ChangeState( STATE.SHOWED_AD );
        m_CallbackHide = callbackHide;
        // Stores the given amount as a multiplier of the base so Hide can rebuild it. With a base
        // of 10 and jewel 30, the multiplier is 300 and Hide pays 10 * 300 / 100 = 30.
        m_BonusNum = jewel * 100 / MasterData.GameDefines.GetByKey( "KEY_TIME_BONUS_GET_JEWEL" );
        m_EffectParent.gameObject.SetActive( true );
        m_VideoImageObject.SetActive( false );

        m_OkButtonText.text = MasterData.TextResources.GetByKey( "COMMON_BUTTON_OK" );
        m_OkButtonText.font = Singleton<ResourceManager>.Instance.GetEnglishFont();
        m_MessageText.text = MasterData.TextResources.GetByKey( "FREE_JEWEL_GET_DIALOG_MESSAGE" );
        m_MessageText.font = Singleton<ResourceManager>.Instance.GetFont();
        m_GetJewelText.text = string.Format( "X{0}", jewel );


        m_MessageText.fontSize = 50;
        if ( Singleton<GameSystem>.Instance.IsBigFont() )
        {
            m_MessageText.fontSize = 45;
        }
        m_MessageText.transform.localPosition = new Vector3( 0f, 270f, 0f );
        m_OkButtonParent.transform.localPosition = new Vector3( 0f, -310f, 0f );
        m_GetJewelParent.transform.localPosition = new Vector3( -30f, 0f, 0f );
        m_EffectParent.transform.localPosition = new Vector3( 0f, 20f, 0f );
        m_LineObject.transform.localPosition = new Vector3( 0f, 0f, 0f );

        m_BoxesParent.SetActive( false );
        m_GetJewelParent.SetActive( true );
        m_OkButtonParent.SetActive( true );
        m_TitleText.gameObject.SetActive( false );

        m_CloseButtonParent.SetActive( false );

        m_Dialog.Show( null );
    }


    void ShowOpenBox()
    {
        ChangeState( STATE.BOX_SELECTED );

        // Stops the rocking in Update.
        m_IsOpenedBox = true;

        // The video icon marks OK as the ad button. m_IsShowAd is still false, so OK now plays an
        // ad.
        m_VideoImageObject.SetActive( true );

        float jewel = m_BonusNum / 100f;

        // The OK label shows the multiplier, so a bonus of 150 reads X1.5.
        m_OkButtonText.text = string.Format( "X{0}", jewel );
        for ( int i = 0; i < m_BoxButtons.Length; i++ )
        {
            m_BoxTexts[i].gameObject.SetActive( false );
            // Only the picked box stays interactable and gets the open sprite.
            m_BoxButtons[i].interactable = (i==m_SelectedBoxIndex);

            if ( i == m_SelectedBoxIndex )
            {
                m_BoxImages[i].sprite = m_BoxSprites[1];
            }
        }

        // Any result above KEY_FREE_JEWEL_VALUE_1 gets the second background and the effect.
        if ( m_BonusNum > MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_VALUE_1" ) )
        {
            m_MessageText.text = string.Format( MasterData.TextResources.GetByKey( "FREE_JEWEL_SELECT_RESULT_GOOD" ), jewel );
            m_BackGround.sprite = m_BackGroundSprites[1];

            m_EffectParent.gameObject.SetActive( true );
        }
        else
        {
            m_MessageText.text = string.Format( MasterData.TextResources.GetByKey( "FREE_JEWEL_SELECT_RESULT_BAD" ), jewel );
            m_EffectParent.gameObject.SetActive( false );
            
        }
        m_MessageText.font = Singleton<ResourceManager>.Instance.GetFont();

        // Shows the base amount that the multiplier applies to.
        m_GetJewelText.text = string.Format( "X{0}", MasterData.GameDefines.GetByKey( "KEY_TIME_BONUS_GET_JEWEL" ) );


        m_MessageText.fontSize = 50;
        if ( Singleton<GameSystem>.Instance.IsBigFont() )
        {
            m_MessageText.fontSize = 45;
        }
        m_EffectParent.transform.localPosition = new Vector3( 0f, 60f, 0f );
        m_MessageText.transform.localPosition = new Vector3( 0f, 270f, 0f );
        m_BoxesParent.transform.localPosition = new Vector3( 0f, -150f, 0f );
        m_OkButtonParent.transform.localPosition = new Vector3( 0f, -370f, 0f );
        m_GetJewelParent.transform.localPosition = new Vector3( -30f, 50f, 0f );

        m_GetJewelParent.SetActive( true );
        m_OkButtonParent.SetActive( true );
        m_TitleText.gameObject.SetActive( false );
        // Close stays visible so the player can skip the ad. OnClickCloseButton then sets the
        // multiplier to 100, so Hide pays exactly the base.
        m_CloseButtonParent.SetActive( true );
        m_LineObject.SetActive( false );

        m_Dialog.Show( null );
    }

    void ShowGetJewel()
    {
        // Reached after the ad closes, and it makes the reward final.
        ChangeState( STATE.SHOWED_AD );

        if ( m_BonusNum > MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_VALUE_1" ) )
        {
            m_BackGround.sprite = m_BackGroundSprites[1];
            m_EffectParent.gameObject.SetActive( true );
        }
        else
        {
            m_BackGround.sprite = m_BackGroundSprites[0];
            m_EffectParent.gameObject.SetActive( false );
        }

        m_VideoImageObject.SetActive( false );

        m_OkButtonText.text = MasterData.TextResources.GetByKey( "COMMON_BUTTON_OK" );
        m_OkButtonText.font = Singleton<ResourceManager>.Instance.GetEnglishFont();
        m_MessageText.text = MasterData.TextResources.GetByKey( "FREE_JEWEL_GET_DIALOG_MESSAGE" );
        m_MessageText.font = Singleton<ResourceManager>.Instance.GetFont();

        // Integer math: a base of 10 with a bonus of 150 gives 1500 / 100 = 15. Hide repeats this
        // same calculation for its callback.
        int jewel = MasterData.GameDefines.GetByKey( "KEY_TIME_BONUS_GET_JEWEL" ) * m_BonusNum/ 100;
        m_GetJewelText.text = string.Format( "X{0}", jewel );

        m_MessageText.fontSize = 50;
        if ( Singleton<GameSystem>.Instance.IsBigFont() )
        {
            m_MessageText.fontSize = 45;
        }
        m_MessageText.transform.localPosition = new Vector3( 0f, 270f, 0f );
        m_BoxesParent.transform.localPosition = new Vector3( 0f, -150f, 0f );
        m_OkButtonParent.transform.localPosition = new Vector3( 0f, -370f, 0f );
        m_GetJewelParent.transform.localPosition = new Vector3( -30f, 50f, 0f );
        m_EffectParent.transform.localPosition = new Vector3( 0f, 60f, 0f );

        m_GetJewelParent.SetActive( true );
        m_OkButtonParent.SetActive( true );
        m_TitleText.gameObject.SetActive( false );
        // Close is hidden here, so OK (or the back key) is the only way out.
        m_CloseButtonParent.SetActive( false );

        m_Dialog.Show( null );
    }

    public void Hide()
    {
        // Removes the back key callback pushed by Show or ShowImmediatelyGetJewel.
        Singleton<GameSystem>.Instance.PopBackKeyCallback();

        m_Dialog.Hide();

        // Closing during the box choice cancels. Every other state reports base * m_BonusNum / 100
        // jewels.
        if ( m_State == STATE.SHOW_SELECT )
        {
            if ( m_CallbackCancel != null )
            {
                m_CallbackCancel();
            }
        }
        else
        {
            int jewel = MasterData.GameDefines.GetByKey( "KEY_TIME_BONUS_GET_JEWEL" ) * m_BonusNum / 100;

            if ( m_CallbackHide != null )
            {
                m_CallbackHide( jewel );
            }
        }
    }


    public void OnClickOkButton()
    {
        Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f );

        // The final reward is already shown, so OK just closes and reports it.
        if ( m_IsShowAd )
        {
            Hide();
            return;
        }

        // With no connection the ad is not attempted and the network error is shown at once.
        if ( Application.internetReachability == NetworkReachability.NotReachable )
        {
            FailedShowAd();
            return;
        }

        // Ad results come back to this object through MovieRewardCallback.
        AdfurikunMovieRewardUtility.instance.setMovieRewardSrcObject( this.gameObject );
        AdfurikunMovieRewardUtility.instance.playMovieReward();
    }

    void OnClickBoxButton()
    {
        // Ignores clicks once a box has been picked, so only the first pick counts.
        if ( m_State != STATE.SHOW_SELECT )
        {
            return;
        }
        m_BonusNum = GetBonusNum();
        ShowOpenBox();
    }

    /// <summary>
    /// Weighted roll over three outcomes. With weights 50, 30 and 20, rnd 0-49 returns VALUE_1,
    /// 50-79 returns VALUE_2 and 80-99 returns VALUE_3.
    /// </summary>
    int GetBonusNum()
    {
        int total = 0;
        total += MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_WEIGHT_1" );
        total += MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_WEIGHT_2" );
        total += MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_WEIGHT_3" );

        int rnd = UnityEngine.Random.Range( 0, total );

        int current = MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_WEIGHT_1" );

        if ( rnd < current )
        {
            return MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_VALUE_1" );
        }

        current += MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_WEIGHT_2" );
        if ( rnd < current )
        {
            return MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_VALUE_2" );
        }

        return MasterData.GameDefines.GetByKey( "KEY_FREE_JEWEL_VALUE_3" );
    }


    public void OnClickBox1()
    {
        m_SelectedBoxIndex = 0;
        OnClickBoxButton();
    }

    public void OnClickBox2()
    {
        m_SelectedBoxIndex = 1;
        OnClickBoxButton();
    }

    public void OnClickBox3()
    {
        m_SelectedBoxIndex = 2;
        OnClickBoxButton();
    }


    /**
     *  キャンセルボタン
     */
    public void OnClickCloseButton()
    {
        // A multiplier of 100 makes Hide pay exactly the base amount when a box was already
        // opened.
        m_BonusNum = 100;
        Hide();
    }

    /**
     *  動画広告視聴
     */
    void SuccessShowAd()
    {
        // 回転禁止して動いている場合があるので、セット
        Screen.orientation = ScreenOrientation.Landscape;
        // Restarts the music that was stopped at SHOW_START.
        Singleton<SoundManager>.Instance.PlayBGM();

        m_IsShowAd = true;

        Singleton<TapjoyManager>.Instance.Tracking( "bonus", "bonus-free_jewel_ad", 1 );
        ShowGetJewel();
    }

    /**
     *  動画広告視聴失敗
     */
    void FailedShowAd()
    {
        // Reporting happens only while online, so the offline case from OnClickOkButton is not
        // reported as an ad failure.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Singleton<TapjoyManager>.Instance.Tracking("ad_video", "ad_video", "top_free_jewel", "failure", 0);
        }

        // The dialog stays on the opened box, so the player can press OK again or close.
        Singleton<DialogManager>.Instance.MessageDialogViewController.ShowNetworkError(null);
    }



    // 動画広告用コールバック
    void MovieRewardCallback(ArrayList arr)
    {
        // arr carries the status, the event message and the ad network key at indices 0 to 2.
        AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)arr[0];
        // 受信したイベントメッセージ
        string message = arr[1] as string;

        // 広告ネットワーク名
        // AdNetwork定数(AdfurikunMovieRewardUtility.cs内で定義)のいずれかが格納されます。
        string adNetworkKey = arr[2] as string;

        switch (status)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:
                // The ad was not ready, so it is handled like an offline failure.
                FailedShowAd();
                Debug.Log(message + ":準備が未完了");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARED:
                Debug.Log(message + ":準備完了(" + adNetworkKey + ")");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_START:
                // Music is paused while the video plays.
                Singleton<SoundManager>.Instance.StopBGM();

                Debug.Log(message + ":再生開始");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_FINISH:
                // Finishing playback only logs. The reward is granted on CLOSE.
                Debug.Log(message + ":再生完了");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.SHOW_FAILED:
                Debug.Log(message + ":再生失敗");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
                // Closing the ad is what grants the multiplied reward.
                SuccessShowAd();
                Debug.Log(message + ":閉じる");
                break;
            default:
                break;
        }
    }
}
