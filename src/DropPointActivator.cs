/*
 * When a Player-tagged collider enters the trigger, one random drop point is activated, its
 * DropCheck enabled, and ShowItem called on its bl_MiniMapItem.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DropPointActivator : MonoBehaviour
{
    public GameObject[] DropPoints;
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
            // The integer Range excludes its maximum, so r runs from 0 to Length-1.
            int r = Random.Range(0,DropPoints.Length);
            DropPoints[r].SetActive(true);
            DropPoints[r].GetComponent<DropCheck>().enabled = true;
            DropPoints[r].GetComponent<bl_MiniMapItem>().ShowItem();
		}
	}
}
