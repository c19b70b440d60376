/*
 * Ranking list view that implements the infinite-scroll setup callbacks and holds references for
 * its scroll area, world and friend tab images with on and off sprites, up and down buttons, a
 * sprite array and an NPC image.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopRankingListViewController : MonoBehaviour,IInfiniteScrollSetup
{
    [SerializeField]
    InfiniteScroll m_InfiniteScroll;
    
    [SerializeField]
    ScrollRect m_ScrollRect;
    
    [SerializeField]
    Image m_WorldButtonImage;

    [SerializeField]
    Image m_FriendButtonImage;

    [SerializeField]
    Sprite m_ButtonOnSprite;

    [SerializeField]
    Sprite m_ButtonOffSprite;
    
    [SerializeField]
    GameObject m_UpButton;

    [SerializeField]
    GameObject m_DownButton;

    [SerializeField]
    Sprite[] m_Sprites;

    [SerializeField]
    GameObject m_ShowObject;

    [SerializeField]
    Image m_NpcImage;

    /// <summary>
    /// Init only deactivates the object, so the list stays hidden until it is activated elsewhere.
    /// </summary>
    public void Init()
    {
        this.gameObject.SetActive(false);
    }

    public void OnPostSetupItems()
    {
    }
    
    public void OnUpdateItem(int itemCount, GameObject obj)
    {
    }

    void UpdatePageButtons()
    {
    }
    
    public void OnClickWorldTabButton()
    {
    }

    public void OnClickFriendTabButton()
    {
    }

    public void OnClickUpButton()
    {
    }
    
    public void OnClickDownButton()
    {
    }
}
