/*
 * Bus-stop pickup trigger. When any collider whose root object is tagged "Player" enters it, it
 * tells its parent to run MoveTowardsBus, deactivates itself and hides its minimap item. It then
 * starts the door animation of the bus chosen by the SelectedBusNo preference, hides the bus stop
 * and button objects, and switches the RCC camera. Its box collider stays off until a short
 * delayed Invoke after Start turns it back on. Re-enabling the object runs OnEnable, which shows
 * BusStopobj and ColliderOBj again so the stop can be used once more.
 */
using UnityEngine;

public class PickupTrigger : MonoBehaviour
{
	private GameObject gamemanager;

	private GameObject carCamera;

	public GameObject BusStopobj;

	public GameObject ColliderOBj;

	public GameObject ButtonsObj;

	/// <summary>
	/// Door objects matched to bus numbers: CarDoorN is used only when SelectedBusNo equals N, and
	/// it needs an Animator with an integer OpenDoor parameter.
	/// </summary>
	public GameObject CarDoor1;

	public GameObject CarDoor2;

	public GameObject CarDoor3;

	public GameObject CarDoor4;

	public GameObject CarDoor5;

	public GameObject CarDoor6;

	public GameObject CarDoor7;

	public GameObject CarDoor8;

	public GameObject CarDoor9;

	public GameObject CarDoor10;

	public GameObject CarDoor11;

	public GameObject CarDoor12;

	public GameObject CarDoor13;

	public GameObject CarDoor14;

	public GameObject CarDoor15;

	public GameObject CarDoor16;

	public GameObject CarDoor17;

	public GameObject CarDoor18;

	public GameObject CarDoor19;

	public GameObject CarDoor20;

	private bool onetimecheck;

	private void Start()
	{
		// The collider is off during Start and turned back on 0.01 s later by MakeBoxColliderTrue,
		// so no trigger contact is reported before that delay passes.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gamemanager = GameObject.Find("GameManager");
		// The camera object is found once here and reused in OnTriggerEnter to switch views.
		carCamera = FindObjectOfType<RCCCamManager>().gameObject;
		Invoke("MakeBoxColliderTrue", 0.01f);
	}

	private void OnEnable()
	{
		// activeInHierarchy is also false when a parent is inactive; SetActive(true) then only
		// sets the object's own flag, and the object shows once its parent is active.
		if (!BusStopobj.activeInHierarchy)
		{
			BusStopobj.SetActive(true);
		}
		if (!ColliderOBj.activeInHierarchy)
		{
			ColliderOBj.SetActive(true);
		}
	}

	private void MakeBoxColliderTrue()
	{
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}

	private void Update()
	{
	}

	private void MakeBusOpen()
	{
		Debug.Log("OpenTheDoor");
	}

	private void OnTriggerEnter(Collider other)
	{
		// Checking the root's tag lets any child collider of the player vehicle count, not only a
		// collider on the tagged object itself.
		if (other.transform.root.tag == "Player")
		{
			onetimecheck = true;
			transform.parent.gameObject.SendMessage("MoveTowardsBus");
			// Deactivating this object stops further trigger callbacks, but the rest of this
			// method still runs to the end in this call.
			gameObject.SetActive(false);
			gameObject.GetComponent<bl_MiniMapItem>().HideItem();
			// At most one branch can match, and only for a value from 1 to 20; any other value,
			// including 0 when the key was never saved, opens no door. Example: SelectedBusNo 7
			// enables CarDoor7's Animator and sets OpenDoor to 2.
			if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
			{
				// The Animator is enabled before the parameter is set, so the door state machine
				// starts with OpenDoor already at 2.
				CarDoor1.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor1.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
			{
				CarDoor2.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor2.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
			{
				CarDoor3.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor3.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
			{
				CarDoor4.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor4.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
			{
				CarDoor5.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor5.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
			{
				CarDoor6.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor6.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
			{
				CarDoor7.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor7.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
			{
				CarDoor8.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor8.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 9)
			{
				CarDoor9.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor9.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 10)
			{
				CarDoor10.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor10.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 11)
			{
				CarDoor11.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor11.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 12)
			{
				CarDoor12.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor12.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 13)
			{
				CarDoor13.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor13.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 14)
			{
				CarDoor14.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor14.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 15)
			{
				CarDoor15.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor15.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 16)
			{
				CarDoor16.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor16.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 17)
			{
				CarDoor17.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor17.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 18)
			{
				CarDoor18.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor18.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 19)
			{
				CarDoor19.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor19.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			if (PlayerPrefs.GetInt("SelectedBusNo") == 20)
			{
				CarDoor20.gameObject.GetComponent<Animator>().enabled = true;
				CarDoor20.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 2);
			}
			Invoke("DestroyCollider", 4f);
			// MakeBusOpen only writes a log line one second later.
			Invoke("MakeBusOpen", 1f);
			BusStopobj.gameObject.SetActive(false);
			ButtonsObj.gameObject.SetActive(false);
			// cameraChangeCount is assigned before ChangeCamera, so that call sees the value 3.
			carCamera.GetComponent<RCCCamManager>().cameraChangeCount = 3;
			carCamera.GetComponent<RCCCamManager>().ChangeCamera();
		}
	}

	private void DestroyCollider()
	{
	}
}
