/*
 * Popup whose UE button requests product 5 and whose close button hides it.
 */
using UnityEngine;

public class UEPopUp : MonoBehaviour
{
	private void Start()
	{
	}

	public void UE()
	{
		Debug.Log("UE");
		Purchaser.Instance.BuyProductID(5);
	}

	public void UEClose()
	{
		gameObject.SetActive(false);
	}
}
