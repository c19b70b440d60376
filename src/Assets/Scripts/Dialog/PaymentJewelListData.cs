/*
 * Serializable jewel pack row: yen and dollar amounts, payment and free jewel counts, sale flag.
 */
using System;

[Serializable]
public class PaymentJewelListData
{
	public int yenAmount;

	public int dollarAmount;

	public int paymentJewel;

	public int freeJewel;

	public bool isSale;
}
