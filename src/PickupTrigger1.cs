/*
 * Single-bus version of the pickup trigger. On player contact it asks the parent to MoveTowardsBus
 * once, swaps BusDoor11 for an animated BusDoor1, hides the stop and buttons, switches the RCC
 * camera, and removes itself four seconds later.
 */
using UnityEngine;

public class PickupTrigger1 : MonoBehaviour
{
	private GameObject gamemanager;

	private GameObject carCamera;

	public GameObject BusStopobj;

	public GameObject ColliderOBj;

	public GameObject ButtonsObj;

	public GameObject BusDoor1;

	public GameObject BusDoor11;

	public bool TempBool;

	private bool onetimecheck;

	private void Start()
	{
		gamemanager = GameObject.Find("GameManager");
		carCamera = FindObjectOfType<RCCCamManager>().gameObject;
		TempBool = false;
	}

	private void Update()
	{
		// TempBool is cleared in Start and set on player contact; after that this logs every frame
		// until the object is destroyed.
		if (TempBool)
		{
			Debug.Log("TempBool");
		}
	}

	private void MakeBusOpen()
	{
		Debug.Log("OpenTheDoor");
	}

	/// <summary>
	/// Only the first entry sends "MoveTowardsBus". This object is destroyed with ColliderOBj's
	/// hiding, 4 seconds later, since destroying it cancels its pending Invokes.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Player")
		{
			if (!onetimecheck)
			{
				onetimecheck = true;
				transform.parent.gameObject.SendMessage("MoveTowardsBus");
			}
			// These steps repeat on every player entry, so each later entry schedules another
			// DestroyCollider and MakeBusOpen call.
			BusDoor1.gameObject.SetActive(true);
			BusDoor11.gameObject.SetActive(false);
			BusDoor1.gameObject.GetComponent<Animator>().enabled = true;
			print("stop all controls and move Children and change camera");
			TempBool = true;
			Invoke("DestroyCollider", 4f);
			Invoke("MakeBusOpen", 1f);
			BusStopobj.gameObject.SetActive(false);
			ButtonsObj.gameObject.SetActive(false);
			carCamera.GetComponent<RCCCamManager>().cameraChangeCount = 3;
			carCamera.GetComponent<RCCCamManager>().ChangeCamera();
		}
	}

	private void DestroyCollider()
	{
		ColliderOBj.gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
