/*
 * When a "Player" collider enters, one random pick-up point is activated, along with its parent's
 * third child and its minimap item.
 */
using UnityEngine;

public class PickUpPointActivator : MonoBehaviour
{
    public GameObject[] PickUpPoints;
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            int j = Random.Range(0, PickUpPoints.Length);
            PickUpPoints[j].SetActive(true);
            PickUpPoints[j].transform.parent.GetChild(2).gameObject.SetActive(true);
            PickUpPoints[j].GetComponent<bl_MiniMapItem>().ShowItem();

        }
    }
}
