/*
 * Player records panel that shows lifetime statistics and offers sharing, sliding up from below
 * the screen and back down on close. Show pushes a back-key handler, fills each label from the
 * record data, replaces zero values with "-", checks whether a new-record screenshot file exists
 * and starts the slide-up, and Update eases the position each frame. The share and Facebook
 * buttons respond only once the slide-up has reached FINISH, and both choose between an image
 * share and a text-only share by whether that screenshot was found. Closing runs the hide
 * callback, slides the panel down, pops the back-key handler and finally deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopPlayerRecordViewController : MonoBehaviour
{
    [SerializeField]
    GameObject m_BackButton = null;

    [SerializeField]
    Text m_MaxPlayCount = null;

    [SerializeField]
    Text m_MaxWave = null;
    [SerializeField]
    Text m_MaxWaveWithOutContinue = null;

    [SerializeField]
    Text m_MaxScore = null;
    [SerializeField]
    Text m_MaxScoreWithOutContinue = null;

    [SerializeField]
    Text m_MaxCombo = null;

    [SerializeField]
    Text m_MaxKillNpc = null;

    [SerializeField]
    GameObject m_IntentButton = null;

    public enum STATE
    {
        NONE,
        SHOW_INIT,
        SHOW_LOOP,
        HIDE_INIT,
        HIDE_LOOP,
        FINISH,
    }

    /// <summary>
    /// NONE until the first Show and FINISH after either slide ends; the share buttons respond only
    /// in FINISH.
    /// </summary>
    STATE m_State = STATE.NONE;

    readonly Vector3 SHOW_POSITION = Vector3.zero;
    readonly Vector3 HIDE_POSITION = new Vector3(0,-1200,0);

    /// <summary>
    /// The ratio grows by deltaTime*4, so each slide lasts about 0.25 seconds.
    /// </summary>
    readonly float SPEED = 4f;

    float m_Ratio;

    /// <summary>
    /// Set only in Show, from whether the new-record screenshot exists under persistentDataPath,
    /// and read by both share buttons to choose an image share or a text-only share.
    /// </summary>
    bool m_IsShareHighScore;

    /// <summary>
    /// Set by Show and run by Hide when closing starts.
    /// </summary>
    System.Action m_CallbackHide = null;

    void Update()
    {
        switch(m_State)
        {
        case STATE.SHOW_INIT:
            m_Ratio = 0f;
            ChangeState( STATE.SHOW_LOOP );
            break;
        case STATE.SHOW_LOOP:
            m_Ratio += Time.deltaTime*SPEED;
            // Clamping to 1 makes the final frame land exactly on the visible spot before FINISH
            // is set.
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
                // Deactivating the object stops Update until the next Show.
                this.gameObject.SetActive(false);
            }
            this.transform.localPosition = Util.Lerp.EaseOutQuad(m_Ratio,SHOW_POSITION,HIDE_POSITION);
            break;
        }
    }

    void ChangeState(STATE state)
    {
        m_State = state;
    }

    public void Show(System.Action callbackHide)
    {
        // Paired with PopBackKeyCallback in OnClickCloseButton, so the back key closes the panel
        // through the same guarded path.
        Singleton<GameSystem>.Instance.PushBackKeyCallback(()=>
        {
            this.OnClickCloseButton();
        });

        m_CallbackHide = callbackHide;


        // Each label first gets its localized format filled with the raw value; the zero checks
        // further down overwrite it, e.g. a MaxScore of 0 shows "-" rather than 0.
        var totalPlayCount = string.Format(MasterData.TextResources.GetByKey("RECORD_TOTAL_PLAY"),Singleton<GameSystem>.Instance.GetUserRecordData().TotalPlayCount);
        m_MaxPlayCount.text = totalPlayCount;

        
        var maxStage = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_WAVE"),Singleton<GameSystem>.Instance.GetUserRecordData().MaxStage);
        m_MaxWave.text = maxStage;

        var maxStageWithOutContinue = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_WAVE_WITHOUT_CONTINUE"),Singleton<GameSystem>.Instance.GetUserRecordData().MaxStageWithOutContinue);
        m_MaxWaveWithOutContinue.text = maxStageWithOutContinue;
        
        var maxScore = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_SCORE"),Singleton<GameSystem>.Instance.GetUserRecordData().MaxScore);
        m_MaxScore.text = maxScore;
        
        var maxScoreWithOutContinue = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_SCORE_WITHOUT_CONTINUE"),Singleton<GameSystem>.Instance.GetUserRecordData().MaxScoreWithOutContinue);
        m_MaxScoreWithOutContinue.text = maxScoreWithOutContinue;
        
        var maxCombo = string.Format(MasterData.TextResources.GetByKey("RECORE_MAX_COMBO"),Singleton<GameSystem>.Instance.GetUserRecordData().MaxComboCount);
        m_MaxCombo.text = maxCombo;
        
        var totalKillNpc = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_KILL_ENEMY"),Singleton<GameSystem>.Instance.GetUserRecordData().TotalKillNpc);
        m_MaxKillNpc.text = totalKillNpc;

        // The screenshot is looked up by name under persistentDataPath, and this single check
        // decides the share mode until the next Show.
        string screenShotFilePath = Application.persistentDataPath + "/" + Singleton<GameSystem>.Instance.GetScreenShotFileNameForNewRecord();
        m_IsShareHighScore = System.IO.File.Exists(screenShotFilePath);

        this.m_IntentButton.gameObject.SetActive(true);
        // Placing the panel off-screen before it is activated keeps the first frame from showing
        // it at its final spot.
        this.transform.localPosition = HIDE_POSITION;
        
        // A zero value means no record yet, so the same format is filled with "-"; the font is
        // then set on every label whichever text it holds.
        if(Singleton<GameSystem>.Instance.GetUserRecordData().TotalPlayCount == 0)
        {
            m_MaxPlayCount.text = string.Format(MasterData.TextResources.GetByKey("RECORD_TOTAL_PLAY"),"-");
        }
        m_MaxPlayCount.font = Singleton<ResourceManager>.Instance.GetFont();

        if(Singleton<GameSystem>.Instance.GetUserRecordData().MaxStage == 0)
        {
            m_MaxWave.text = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_WAVE"),"-");
        }
        m_MaxWave.font = Singleton<ResourceManager>.Instance.GetFont();

        if(Singleton<GameSystem>.Instance.GetUserRecordData().MaxStageWithOutContinue == 0)
        {
            m_MaxWaveWithOutContinue.text = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_WAVE_WITHOUT_CONTINUE"),"-");
        }
        m_MaxWaveWithOutContinue.font = Singleton<ResourceManager>.Instance.GetFont();

        if(Singleton<GameSystem>.Instance.GetUserRecordData().MaxScore == 0)
        {
            m_MaxScore.text = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_SCORE"),"-");
        }
        m_MaxScore.font = Singleton<ResourceManager>.Instance.GetFont();

        if(Singleton<GameSystem>.Instance.GetUserRecordData().MaxScoreWithOutContinue == 0)
        {
            m_MaxScoreWithOutContinue.text = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_SCORE_WITHOUT_CONTINUE"),"-");
        }
        m_MaxScoreWithOutContinue.font = Singleton<ResourceManager>.Instance.GetFont();

        if(Singleton<GameSystem>.Instance.GetUserRecordData().MaxComboCount == 0)
        {
            m_MaxCombo.text = string.Format(MasterData.TextResources.GetByKey("RECORE_MAX_COMBO"),"-");
        }
        m_MaxCombo.font = Singleton<ResourceManager>.Instance.GetFont();

        if(Singleton<GameSystem>.Instance.GetUserRecordData().TotalKillNpc == 0)
        {
            m_MaxKillNpc.text = string.Format(MasterData.TextResources.GetByKey("RECORD_MAX_KILL_ENEMY"),"-");
        }
        m_MaxKillNpc.font = Singleton<ResourceManager>.Instance.GetFont();

        // The panel is activated only after every label is filled, so no stale text appears during
        // the slide-up.
        this.gameObject.SetActive(true);
        
        ChangeState( STATE.SHOW_INIT );
    }

    public void Hide()
    {
        if(m_CallbackHide != null)
        {
            m_CallbackHide.Invoke();
        }

        // Snaps to the visible spot so the slide-down starts from a known point, even if the
        // slide-up had not finished.
        this.transform.localPosition = SHOW_POSITION;
        ChangeState( STATE.HIDE_INIT );
    }

    /// <summary>
    /// Builds a title from the localized format with the max score, adds the hashtag and the public
    /// URL on a new line, and shares it with the screenshot file found by Show; the close callback
    /// then logs a record-share event.
    /// </summary>
    void IntentShareHighScore()
    {
        string screenShotFilePath = Application.persistentDataPath + "/" + Singleton<GameSystem>.Instance.GetScreenShotFileNameForNewRecord();
        
        int score = Singleton<GameSystem>.Instance.GetUserRecordData().MaxScore;
        string title = string.Format(MasterData.TextResources.GetByKey("RESULT_SHARE_TITLE"),score);
        
        title += " #trapdagang";    
        title += string.Format("\n{0}",Singleton<GameSystem>.Instance.GetPublicUrl());

        Singleton<ShareManager>.Instance.Share(title,screenShotFilePath,Singleton<GameSystem>.Instance.GetPublicUrl(), string.Empty);

        Singleton<ShareManager>.Instance.CallSetCloseCallback(()=>
        {
            Singleton<TapjoyManager>.Instance.Tracking("share", "share-total", "intent", "record");
        });
    }

    /// <summary>
    /// Logs the share press first, then shares the localized top message with the hashtag and the
    /// public URL but no image.
    /// </summary>
    void IntentShareNoneHighScore()
    {
        Singleton<TapjoyManager>.Instance.Tracking("record", "record-total", "share");
        string title = MasterData.TextResources.GetByKey("TOP_SHARE_MESSAGE");
        title += " #trapdagang";    
        title += string.Format("\n{0}", Singleton<GameSystem>.Instance.GetPublicUrl());

        // An empty path tells Share there is no image to attach.
        string path = string.Empty;

        Singleton<ShareManager>.Instance.Share(title, path, Singleton<GameSystem>.Instance.GetPublicUrl(), string.Empty);
        
        Singleton<ShareManager>.Instance.CallSetCloseCallback(()=>
        {
            Singleton<TapjoyManager>.Instance.Tracking("share", "share-total", "intent", "record");
        });
    }

    public void OnClickCloseButton()
    {
        // Ignores presses during the slide-down, so the hide callback and the handler pop run once
        // per close.
        if(m_State == STATE.HIDE_INIT || m_State == STATE.HIDE_LOOP)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_2_CLICK_CLOSE,0.5f);

        this.Hide();
        
        Singleton<GameSystem>.Instance.PopBackKeyCallback();
    }

    public void OnClickShareButton()
    {
        // Presses are ignored until the slide-up completes, and also after a slide-down starts,
        // because the state is then HIDE_*.
        if(m_State != STATE.FINISH)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON,0.5f);

        if(m_IsShareHighScore)
        {
            IntentShareHighScore();
        }
        else
        {
            IntentShareNoneHighScore();
        }
    }

    public void OnClickFBButton()
    {
        if(m_State != STATE.FINISH)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON,0.5f);

        // The network check comes before the tracking call, so an offline press only shows the
        // error dialog.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<DialogManager>.Instance.MessageDialogViewController.ShowNetworkError(null);
            return;
        }
        
        Singleton<TapjoyManager>.Instance.Tracking("share", "share-total", "facebook_record");

        // Without a screenshot, the link is shared with the top message as its description and an
        // empty title.
        if(m_IsShareHighScore == false)
        {
            Singleton<FacebookManager>.Instance.ShareLinkNotImage(Singleton<GameSystem>.Instance.GetPublicUrl(),string.Empty,MasterData.TextResources.GetByKey("TOP_SHARE_MESSAGE"));
            return;
        }

        // The new-record file name is created before the upload reads the key and file name; the
        // loading indicator covers the upload and is hidden first thing in the callback.
        Singleton<GameSystem>.Instance.CreateScreenShotFileNameNewRecord();
        Singleton<LoadingManager>.Instance.Show();

        Singleton<S3Manager>.Instance.PostObject(
            Singleton<GameSystem>.Instance.GetS3KeyNameNewRecord(),
            Singleton<GameSystem>.Instance.GetScreenShotFileNameForNewRecord(),
            (isSuccess)=>
            {
                Singleton<LoadingManager>.Instance.Hide();

                // The title uses the stored max score, e.g. MaxScore 12345 fills the
                // RESULT_SHARE_TITLE format with 12345, and the same title and description are
                // used whether or not the upload succeeded.
                int score = Singleton<GameSystem>.Instance.GetUserRecordData().MaxScore;
                string title = string.Format(MasterData.TextResources.GetByKey("RESULT_SHARE_TITLE"),score);
                string description = MasterData.TextResources.GetByKey("RESULT_SHARE_MESSAGE");
                
                if(isSuccess)
                {
                    // On a successful upload the link carries the uploaded image URL; on failure
                    // the same text is shared without an image.
                    Singleton<FacebookManager>.Instance.ShareLink(Singleton<GameSystem>.Instance.GetPublicUrl(),Singleton<GameSystem>.Instance.GetNewRecordImageUrl(),title,description);
                }
                else
                {
                    Singleton<FacebookManager>.Instance.ShareLinkNotImage(Singleton<GameSystem>.Instance.GetPublicUrl(),title,description);
                }
            });
    }
}
