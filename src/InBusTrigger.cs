using UnityEngine;

/// <summary>
/// Holds inspector-assigned child objects; its Start and Update do nothing.
/// </summary>
public class InBusTrigger : MonoBehaviour {

	public GameObject[] child1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
