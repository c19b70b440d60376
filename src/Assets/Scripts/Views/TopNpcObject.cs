/*
 * Drives a decorative NPC that walks sideways across the top screen and, once it passes the far
 * edge, restarts from a random edge with a new random id and speed. Init picks the id, speed and
 * starting side and leaves the NPC idle, and StartWalk sets it moving. Update runs a small state
 * machine in which each *_INIT state does one-time setup and then moves to its LOOP state.
 * Pressing the NPC stops it and shows its description text, and releasing it hides the text and
 * resumes walking.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class TopNpcObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    NpcCharacterAnimation m_SpriteAnimation;

    public enum STATE
    {
        NONE,
        WALK_INIT,
        WALK_LOOP,
        STAY_INIT,
        STAY_LOOP,
        PRESS_STAY_INIT,
        PRESS_STAY_LOOP,
    }

    /// <summary>
    /// Changed only through ChangeState and read by Update every frame, so a state set by a pointer
    /// event takes effect on the next frame.
    /// </summary>
    STATE m_State = STATE.NONE;

    Transform m_CacheTransform = null;
    
    int m_NpcId;
    Vector3 m_Direction;
    float m_Speed = 1.0f;
    /// <summary>
    /// Seconds spent in the current stay or press state, reset to zero by each *_INIT step.
    /// </summary>
    float m_Time;

    public void Init()
    {
        m_CacheTransform = transform;
        // Int Range excludes its upper bound, so the index is 0 to 6 and each of the seven ids has
        // an equal chance.
        int[] idArray = new int[]{1,2,3,4,101,1001,1002};
        int idArrayIndex = UnityEngine.Random.Range(0,idArray.Length);
        m_NpcId = idArray[idArrayIndex];
        m_SpriteAnimation.Init(m_NpcId,false);
        // This speed is in local units per frame, because the walk step does not scale by
        // deltaTime.
        m_Speed = UnityEngine.Random.Range(2.0f,5.0f);
        // Int Range(0,2) yields 0 or 1, which chooses the starting edge.
        int  directionIndex= UnityEngine.Random.Range(0,2);

        if(directionIndex == 0)
        {
            // Starts at the left edge, x=-1050, and moves right, with the sprite mirrored
            // horizontally compared with the right-edge start.
            m_Direction = new Vector3(1f,0,0);
            m_CacheTransform.localPosition = new Vector3(-1050,-350,0);
            m_CacheTransform.localScale = new Vector3(-1,1,1);
        }
        else
        {
            m_Direction = new Vector3(-1f,0,0);
            m_CacheTransform.localPosition = new Vector3(1050,-350,0);
            m_CacheTransform.localScale = Vector3.one;
        }
        // Leaves the NPC idle; it does not move until StartWalk or a pointer event sets a new
        // state.
        ChangeState( STATE.NONE );
    }

    public void StartWalk()
    {
        ChangeState( STATE.WALK_INIT );
    }

    void Update()
    {
        switch(m_State)
        {
        case STATE.WALK_INIT:
            m_SpriteAnimation.ChangeState(NpcCharacterAnimation.STATE.WALK);
            ChangeState( STATE.WALK_LOOP );
            break;
        case STATE.WALK_LOOP:
            // At speed 3 from x=-1050, the NPC passes x=1100 after 717 frames (2150/3 rounded up),
            // where the check below restarts it.
            m_CacheTransform.localPosition += m_Direction*m_Speed;
            // Both starting points sit at |x|=1050, inside the 1100 limit, so only crossing the
            // far edge trips this; the NPC then re-randomises and walks on without pausing.
            if(Mathf.Abs(m_CacheTransform.localPosition.x)>1100)
            {
                Init();
                StartWalk();
            }
            break;
        // Plays the tip animation, then STAY_LOOP returns to walking after one second of
        // accumulated deltaTime.
        case STATE.STAY_INIT:
            m_Time = 0f;
             m_SpriteAnimation.ChangeState(NpcCharacterAnimation.STATE.TIP);
            ChangeState( STATE.STAY_LOOP );
            break;
        case STATE.STAY_LOOP:
            m_Time += Time.deltaTime;
            if(m_Time>= 1.0f)
            {
                ChangeState( STATE.WALK_INIT );
            }
            break;
        // Runs once per press and shows the localized text keyed by the NPC id, e.g. id 101 reads
        // NPC_DESCRIPTION_ID_101; Update has no PRESS_STAY_LOOP case, so the NPC stays still until
        // pointer up.
        case STATE.PRESS_STAY_INIT:
            m_Time = 0f;
            m_SpriteAnimation.ChangeState(NpcCharacterAnimation.STATE.TIP);
            string description = string.Format("NPC_DESCRIPTION_ID_{0}",m_NpcId);
            string text = MasterData.TextResources.GetByKey(description);
            Singleton<ViewControllerManager>.Instance.TopBackGroundViewController.ShowDescription(text);
            ChangeState( STATE.PRESS_STAY_LOOP );
            break;
        }
    }

    ///状態変更を行う
    private void ChangeState( STATE state)
    {
        m_State = state;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press interrupts any state, including walking, so the NPC stops where it is.
        ChangeState( STATE.PRESS_STAY_INIT );
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
        // Release always re-enters WALK_INIT, so the walk animation is set again before movement
        // continues.
        ChangeState( STATE.WALK_INIT );
        Singleton<ViewControllerManager>.Instance.TopBackGroundViewController.HideDescription();
    }
}
