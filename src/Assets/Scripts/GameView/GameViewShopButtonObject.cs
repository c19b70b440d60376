/*
 * Drives a shop button cooldown. StartCoolTime only flags the start, and the next Update switches
 * the sprite, shows the fill image and begins counting. When the counter reaches m_CoolTime, the
 * button resets to available and plays the effect animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameViewShopButtonObject : MonoBehaviour
{
    private enum STATE
    {
        NONE,
        AVAILABLE,
        COOL_TIME_INIT,
        COOL_TIME_LOOP,
    }

    [SerializeField] Image m_ButtonImage;
    [SerializeField] Sprite m_ShopOnSprite;
    [SerializeField] Sprite m_ShopOffSprite;
    [SerializeField] Image m_CoolTimeImage;
    [SerializeField] float m_CoolTime = 120f;
    [SerializeField] ExitShopCoolTimeEffectObject m_EffectObject;

    float m_NowTime;

    STATE m_State = STATE.AVAILABLE;

    void ChangeState( STATE nextState )
    {
        m_State = nextState;
    }


    public bool IsCoolTime()
    {
        // Returns true for every state except AVAILABLE, so it is already true right after
        // StartCoolTime, before Update runs.
        return ! (m_State == STATE.AVAILABLE);
    }

    public void StartCoolTime()
    {
        ChangeState( STATE.COOL_TIME_INIT );
    }

    public void ResetCoolTime()
    {
        m_ButtonImage.sprite = m_ShopOnSprite;
        m_NowTime = 0f;
        m_CoolTimeImage.fillAmount = 0f;
        m_CoolTimeImage.gameObject.SetActive( false );
        ChangeState( STATE.AVAILABLE );
    }


    void Update()
    {
        switch ( m_State )
        {
            // The setup runs here, one frame after StartCoolTime.
            case STATE.COOL_TIME_INIT:
                m_ButtonImage.sprite = m_ShopOffSprite;
                m_NowTime = 0f;
                m_CoolTimeImage.fillAmount = 0f;
                m_CoolTimeImage.gameObject.SetActive( true );
                ChangeState( STATE.COOL_TIME_LOOP );
                break;

            case STATE.COOL_TIME_LOOP:
                m_NowTime += Time.deltaTime;
                // Scaled time, so the cooldown pauses when the time scale is zero. 60 s into 120 s
                // fills half the image.
                m_CoolTimeImage.fillAmount = ( m_NowTime / m_CoolTime );

                if ( m_NowTime >= m_CoolTime )
                {
                    // ResetCoolTime can also be called from outside to end the cooldown early, in
                    // which case the effect does not play.
                    ResetCoolTime();
                    m_EffectObject.StartAnimation();
                }
                break;
        }
    }
}
