/*
 * Holds the serialized image and text references for one ranking list row.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopRankingListItemObject : MonoBehaviour
{
    [SerializeField]
    Image m_Image;

    [SerializeField]
    Image m_ImageBackGround;

    [SerializeField]
    Text m_RankingText;

    [SerializeField]
    Text m_NameText;

    [SerializeField]
    Text m_ScoreText;
}
