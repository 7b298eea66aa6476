/*
 * Shows the assigned loss object when a collider tagged Player collides with this one.
 */
using UnityEngine;

public class GameLoss : MonoBehaviour {

    public GameObject GameLos;

	// Use this for initialization
	void Start () 
    {
	    
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag=="Player")
        {               
            GameLos.SetActive (true);
        }
    }
}
