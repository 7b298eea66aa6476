/*
 * Resets the TimePopup preference to 1 on start, then sets it to 2 on the first player contact.
 */
using UnityEngine;

public class TimePopup : MonoBehaviour
{
	private void Start()
	{
		PlayerPrefs.SetInt("TimePopup", 1);
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Player" && PlayerPrefs.GetInt("TimePopup") == 1)
		{
			PlayerPrefs.SetInt("TimePopup", 2);
		}
	}
}
