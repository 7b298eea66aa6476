/*
 * Refills the shared fuel value when the Player enters this trigger, then hides the pickup and its
 * first child and restores them after 15 seconds.
 */
using UnityEngine;

public class FuelTrigger : MonoBehaviour
{

   public float FuelTankCapacity = 25;
    /// <summary>
    /// on trigger enter
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Adds with no upper cap here, so fuel can exceed its starting amount.
            FuelCheck.Instance.fuel += FuelTankCapacity;           
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            Invoke("ReEnableCollider", 15f);
        }
    }
    void ReEnableCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<MeshRenderer>().enabled = true;
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
