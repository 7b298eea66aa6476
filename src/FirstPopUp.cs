using UnityEngine;

public class FirstPopUp : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Reset to 1 every start; the first Player entry then sets 2.
		PlayerPrefs.SetInt ("TaskPref", 1);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Player") {
			if (PlayerPrefs.GetInt ("TaskPref") == 1)
			{
				PlayerPrefs.SetInt ("TaskPref", 2);
			}
		}
	}
}
