/*
 * Activates the Buses entry for the saved one-based SelectedBusNo.
 */
using UnityEngine;

public class InstBus : MonoBehaviour {
   
    public GameObject[] Buses;
    public GameObject InstPos;


    void Awake()
    {


             Buses[PlayerPrefs.GetInt("SelectedBusNo") - 1].gameObject.SetActive(true);
    }
}
