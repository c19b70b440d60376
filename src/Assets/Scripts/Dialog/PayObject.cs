/*
 * Holds serialized references for one shop entry: a jewel sprite, images, texts, a buy button, a
 * help button, a sold-out marker, and the jewel or item list data behind it.
 */
using MasterData;
using UnityEngine;
using UnityEngine.UI;

public class PayObject : MonoBehaviour
{
	[SerializeField]
	private Sprite jewelSprite;

	[SerializeField]
	private Image m_Background;

	[SerializeField]
	private Image m_Image;

	[SerializeField]
	private Image m_SellImage;

	[SerializeField]
	private Text m_Description;

	[SerializeField]
	private Text m_FreeJewel;

	[SerializeField]
	private Text m_Price;

	[SerializeField]
	private Button m_BuyButton;

	[SerializeField]
	private GameObject m_ItemBackObj;

	[SerializeField]
	private GameObject m_JewelImageObj;

	[SerializeField]
	private GameObject m_HelpButton;

	[SerializeField]
	private GameObject m_Soldout;

	[SerializeField]
	private PaymentJewelListData m_JewelData;

	[SerializeField]
	private PaymentItemListData m_ItemData;

	public void OnClickBuyButton()
	{
	}

	public void OnClickHelpButton()
	{
	}
}
