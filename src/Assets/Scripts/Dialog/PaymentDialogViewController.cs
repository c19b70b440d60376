/*
 * Shop dialog with jewel and item list tabs, built on an InfiniteScroll and receiving the
 * IInfiniteScrollSetup callbacks OnPostSetupItems and OnUpdateItem. It holds the scroll view, the
 * title and jewel count texts, the top jewel view, the tab buttons with their sprites, and a
 * purchase effect. The title, in-game and continue entry points each take a close callback. As
 * written, IsShow, IsBuyItem and IsBlankUserItem return false, and the remaining methods have
 * empty bodies.
 */
using System;
using MasterData;
using UnityEngine;
using UnityEngine.UI;

public class PaymentDialogViewController : MonoBehaviour, IInfiniteScrollSetup
{
	[SerializeField]
	private DialogComponent m_Dialog;

	[SerializeField]
	private InfiniteScroll m_InfiniteScroll;

	[SerializeField]
	private ScrollRect m_ScrollRect;

	[SerializeField]
	private Text m_TitleText;

	[SerializeField]
	private Text m_MyJewelText;

	[SerializeField]
	private Sprite m_JewelSprite;

	[SerializeField]
	private TopJewelVeiwController m_TopJewelViewController;

	[SerializeField]
	private GameObject m_JewelListButton;

	[SerializeField]
	private GameObject m_ItemListButton;

	[SerializeField]
	private Sprite m_JewelListImage;

	[SerializeField]
	private Sprite m_ItemListImage;

	[SerializeField]
	private BuyItemEffectObject m_BuyItemEffectObject;

	public bool IsShow()
	{
		return false;
	}

	public bool IsBuyItem()
	{
		return false;
	}

	private bool IsBlankUserItem()
	{
		return false;
	}

	private void Show(Action callbackClose)
	{
	}

	public void ShowInTitle(Action callbackClose)
	{
	}

	public void ShowInGame(Action callbackClose)
	{
	}

	public void ShowInGameContinue(Action callbackClose)
	{
	}

	public void OnPostSetupItems()
	{
	}

	public void OnUpdateItem(int itemCount, GameObject obj)
	{
	}

	private void Update()
	{
	}

	public void OnClickCloseButton()
	{
	}

	public void OnClickBuyJewelButton(int jewelNum)
	{
	}

	public void OnClickBuyItemButton(PaymentItemListData data)
	{
	}

	public void OnClickJewelList()
	{
	}

	public void OnClickItemList()
	{
	}

	public void OnClickDebugJewelButton()
	{
	}
}
