/*
 * Serializable row pairing a gimic ID with a jewel count, icon position and purchased flag.
 */
using System;
using UnityEngine;

[Serializable]
public class PaymentItemListData
{
	public int gimicId;

	public int jewelNum;

	public Vector3 iconPosition;

	public bool isPurchased;
}
