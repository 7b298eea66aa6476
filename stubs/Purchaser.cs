// Stand-in for the billing service: every purchase answers unpaid and grants nothing. It keeps the
// product indices it was asked for, so that a run or a test can read them.
using System.Collections.Generic;
using UnityEngine;

public class Purchaser
{
	public static readonly Purchaser Instance = new Purchaser();

	public readonly List<int> asked = new List<int>();

	public void BuyProductID(int productId)
	{
		asked.Add(productId);
		Debug.Log("Purchase of product " + productId + ": not paid, nothing granted");
	}
}
