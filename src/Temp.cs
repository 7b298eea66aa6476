/*
 * Sets the DriveMode preference to 1 each time this component starts.
 */
using UnityEngine;

public class Temp : MonoBehaviour
{
	private void Start()
	{
		PlayerPrefs.SetInt("DriveMode", 1);
	}

	private void Update()
	{
	}
}
