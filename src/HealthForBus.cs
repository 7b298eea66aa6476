/*
 * Counts collisions with "Enemy"-tagged objects, ignoring new hits for 2 seconds after each
 * counted one. Update checks the count every frame, and once it is exactly 6 while Health1 is
 * active it writes 2 to the "LevelFailCond" preference.
 */
using UnityEngine;

public class HealthForBus : MonoBehaviour
{
    public int CountForHealth;
    public GameObject Health1;
    public GameObject Health2;
    public GameObject Health3;
    public Transform DropPos;
    public bool CanReduce;

    // Use this for initialization
    void Start()
    {
        CanReduce = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (CountForHealth == 2)
        {
            if (Health3.gameObject.activeInHierarchy)
            {

            }
        }


        if (CountForHealth == 4)
        {
            if (Health2.gameObject.activeInHierarchy)
            {

            }
        }

        // This is an exact match, so a count past 6 no longer writes the fail value; six hits at
        // least 2 seconds apart reach it.
        if (CountForHealth == 6)
        {
            if (Health1.gameObject.activeInHierarchy)
            {
                PlayerPrefs.SetInt("LevelFailCond", 2);
            }
        }

    }
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Enemy" && CanReduce)
        {
            Debug.Log("Enemy");
            CountForHealth = CountForHealth + 1;
            // CanReduce is cleared right after scheduling, so further hits in the next 2 seconds
            // are not counted until MakeCanReduce runs.
            Invoke("MakeCanReduce", 2f);
            CanReduce = false;
        }
    }
    void MakeCanReduce()
    {
        CanReduce = true;
    }
}
