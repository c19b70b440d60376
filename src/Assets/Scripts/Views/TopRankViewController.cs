/*
 * Shows the player's ranking with an up or down arrow that compares it against the rank saved by
 * the previous call, and saves the new rank to user data. The view is hidden while the rank is
 * zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopRankViewController : MonoBehaviour 
{
    [SerializeField]
    Text m_RankText;

    int m_Rank;
    int m_PrevRank;

    /// <summary>
    /// Each format uses Unity rich-text color tags, with {0} taking the rank; the same-rank format
    /// has no arrow.
    /// </summary>
    readonly string RANK_UP_FORMAT = "RANKING\n<color=#002BFFFF>↑</color><color=white>{0}</color>";
    readonly string RANK_SAME_FORMAT = "RANKING\n<color=#707070FF></color><color=white>{0}</color>";
    readonly string RANK_DOWN_FORMAT = "RANKING\n<color=#FF0000FF>↓</color><color=white>{0}</color>";

	public void Init()
    {
        // m_Rank is 0 until SetRank runs, so Init keeps the view hidden until a positive rank
        // arrives.
        this.gameObject.SetActive(m_Rank>0);
    }

    public void SetRank(int rank)
    {
        // The previous rank is read before it is overwritten, and the new rank is saved at once,
        // so a second call with the same rank shows the no-arrow format.
        m_PrevRank = Singleton<GameSystem>.Instance.GetUserData().Ranking;
        m_Rank = rank;
        Singleton<GameSystem>.Instance.GetUserData().Ranking = rank;
        Singleton<GameSystem>.Instance.SaveUserData();

        // A saved rank of 0 means there is no earlier rank. Lower numbers are better, so a
        // previous rank of 10 and a new rank of 7 gives the up arrow.
        if(m_PrevRank != 0)
        {
            if(m_PrevRank > m_Rank)
            {
                m_RankText.text = string.Format(RANK_UP_FORMAT,rank);
            }
            else if(m_PrevRank == m_Rank)
            {
                m_RankText.text = string.Format(RANK_SAME_FORMAT,rank);
            }
            else
            {
                 m_RankText.text = string.Format(RANK_DOWN_FORMAT,rank);
            }
        }
        else
        {
            m_RankText.text = string.Format(RANK_SAME_FORMAT,rank);
        }
        
        this.gameObject.SetActive(m_Rank>0);
    }
}
