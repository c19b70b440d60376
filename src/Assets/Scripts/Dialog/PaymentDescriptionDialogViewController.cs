/*
 * Dialog for describing a purchasable item by gimic ID, holding its dialog, image, name and
 * description objects; IsShow returns false and the other methods have empty bodies.
 */
using System;
using MasterData;
using UnityEngine;

public class PaymentDescriptionDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_Dialog;

	[SerializeField]
	private GameObject m_ItemImage;

	[SerializeField]
	private GameObject m_NameText;

	[SerializeField]
	private GameObject m_DescriptionText;

	private Action m_CallbackClose;

	private void Show(Action callbackClose)
	{
	}

	public bool IsShow()
	{
		return false;
	}

	public void ShowItemDescription(int gimicId, Action callbackClose)
	{
	}

	public void OnClickOKButton()
	{
	}
}
