/*
 * Store screen handlers called from UI buttons: Back returns to the Menu scene, and StoreMethods
 * turns a button's string into a purchase request through Purchaser.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
	public GameObject t1;

	public GameObject t2;

	public Text[] BuyPrices;

	public GameObject StoreHeaderForLang;

	public Text StoreText;

	private void Start()
	{
	}

	public void Back()
	{
		Application.LoadLevel("Menu");
		SoundController.Static.NextClickSound();
	}

	public void StoreMethods(string name1)
	{
		// Each of "Buy1" to "Buy5" plays a click and requests the product with the same number,
		// e.g. "Buy3" calls BuyProductID(3); other names only print or do nothing.
		if (name1 == "Buy1")
		{
			SoundController.Static.NextClickSound();
			Purchaser.Instance.BuyProductID(1);
			print("buy1");
		}
		if (name1 == "Buy2")
		{
			SoundController.Static.NextClickSound();
			Purchaser.Instance.BuyProductID(2);
			print("buy2");
		}
		if (name1 == "Buy3")
		{
			SoundController.Static.NextClickSound();
			Purchaser.Instance.BuyProductID(3);
			print("buy3");
		}
		if (name1 == "Buy4")
		{
			SoundController.Static.NextClickSound();
			Purchaser.Instance.BuyProductID(4);
			print("buy4");
		}
		if (name1 == "Buy5")
		{
			SoundController.Static.NextClickSound();
			Purchaser.Instance.BuyProductID(5);
			print("buy5");
		}
		if (name1 == "Buy6")
		{
			SoundController.Static.NextClickSound();
			print("buy6");
		}
		if (name1 == "Buy7")
		{
			print("buy7");
		}
		if (name1 == "Buy8")
		{
			print("buy8");
		}
		if (name1 == "Buy9")
		{
			print("buy9");
		}
	}
}
