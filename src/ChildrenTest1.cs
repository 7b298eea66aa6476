/*
 * Runs the same seat-waypoint boarding and exit walk for a child, with a fixed bus door. Boarding
 * begins after a 3 s pause without opening a door first, and BusDoor1's animator gets OpenDoor
 * only after the child has sat. After seating it advances the FirstTimePickedUp preference, and
 * one value of it loads the LevelComplete scene. Start has to finish filling points before
 * EnterIntoBus or CheckNewPoints reads the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildrenTest1 : MonoBehaviour {

	public Animator anim;

	public Transform goal;


	public GameObject t1;
    GameObject carCamera;
    /// <summary>
    /// Set in Awake; if several of these exist, the last to wake wins.
    /// </summary>
    public static ChildrenTest1 instance;
    public GameObject ColliderObj;
    public GameObject ButtonsObj;
    public GameObject BusDoor1;
    public GameObject BusDoor11;
    void Awake()
    {
		anim=GetComponent<Animator> ();
		instance = this;


		// Throws at wake time if no RCCCamManager exists in the scene.
		carCamera = FindObjectOfType<RCCCamManager>().gameObject;
    
    }
    public  List<GameObject> points = new List<GameObject>();
  
    /// <summary>
    /// Looks up objects named after this one with suffix 1 to 5, 0.2 s apart, keeping only those
    /// found.
    /// </summary>
    IEnumerator Start()
    {

        string getname = gameObject.name;
        if (gameObject.name == getname)
        {
            for (int i = 0; i < 5; i++)
            {
                

                yield return new WaitForSeconds(0.2f);

                string pointname = getname + (i + 1).ToString();

                GameObject point = GameObject.Find(pointname);
                if (point != null)
                {
                    points.Add(point);
                }
            }
        }
	

    }

    void Update()
    {
    }
    IEnumerator EnterIntoBus()
    {
        yield return new WaitForSeconds(3f);
        anim.SetBool("walk", true);
        anim.speed = 1f;

        t1 = GameObject.Find("bustrigger");
       // Awaited; the duration is 1 + 0.5 s per point, so four points give 3 s.
       yield return StartCoroutine(MoveObject(gameObject.transform, transform.position, t1.transform.position, 1 + points.Count * 0.5f, transform.rotation, t1.transform.rotation));
	
   		yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < points.Count; i++)
        {
            yield return new WaitForSeconds(0.85f);
            // Not awaited; the 0.85 s waits keep the hops from overlapping.
            StartCoroutine(MoveObject(gameObject.transform, transform.position, points[i].transform.position, 0.85f, transform.rotation, points[i].transform.rotation));
            // Reparenting keeps the world position, so the lerp in progress continues unchanged.
            transform.parent = points[i].transform;
            // An empty points list skips this, leaving the walk flag on and no sit.
            if (i == points.Count - 1)
            {
                yield return new WaitForSeconds(0.85f);

                anim.SetBool("walk", false);
                anim.SetTrigger("sit");

            }
        }

        yield return new WaitForSeconds(3f);
		print("now you have to show controls");
		// 0 or 1 become 2, and 2 stays as it is. Only a stored 3 matches the second check, because
		// the first check raises values only up to 2. That value becomes 4 and the LevelComplete
		// scene loads.
		if (PlayerPrefs.GetInt ("FirstTimePickedUp") < 2) {
			PlayerPrefs.SetInt ("FirstTimePickedUp", 2);
		}
		if (PlayerPrefs.GetInt ("FirstTimePickedUp") == 3) {
			Debug.Log ("Showthe Secod Popuop");
			PlayerPrefs.SetInt ("FirstTimePickedUp", 4);
			Application.LoadLevel ("LevelComplete");

		}

        BusDoor1.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
        ColliderObj.gameObject.SetActive(false);
        ButtonsObj.gameObject.SetActive(true);
        carCamera.GetComponent<RCCCamManager>().cameraChangeCount = -1;
        carCamera.GetComponent<RCCCamManager>().ChangeCamera();

    }

    /// <summary>
    /// Clamped Lerp lands exactly on the end pose once i reaches 1. A larger time means more
    /// frames.
    /// </summary>
    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time, Quaternion startrot, Quaternion endrot)
    {
        var i = 0.0f;
        var rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;

            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            thisTransform.rotation = Quaternion.Lerp(startrot, endrot, i);
            yield return null;
        }
    }

    /// <summary>
    /// Steps through test one second apart, each with a one-second move.
    /// </summary>
    IEnumerator Child1Points(GameObject [] test)
    {
        for (int i = 0; i < test.Length; i++)
        {
			
            yield return new WaitForSeconds(1f);
            t1 = test[i];
            StartCoroutine(MoveObject(gameObject.transform, transform.position, t1.transform.position, 1, transform.rotation, t1.transform.rotation));

        }


    }


    public  void DropChildren()
    {
        StartCoroutine("MoveChildsDestination");
    }

    /// <summary>
    /// Each waypoint is faced backwards by subtracting 180 from its yaw, and the pause after each
    /// hop is 0.3 s per route entry.
    /// </summary>
    IEnumerator MoveChildsDestination()
    {

        print("change camera here");
        transform.parent = null;
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < newpoints.Count; i++)
        {

            yield return new WaitForSeconds(0.85f);
            Quaternion rot = Quaternion.Euler(newpoints[i].transform.eulerAngles.x, newpoints[i].transform.eulerAngles.y - 180, newpoints[i].transform.eulerAngles.z);                          
            anim.SetBool("walk", true);
            StartCoroutine(MoveObject(gameObject.transform, transform.position, newpoints[i].transform.position, 1, transform.rotation, rot));
            yield return new WaitForSeconds((newpoints.Count * 0.3f));
            print("here add child photos clicking and random animations");
        }
        anim.SetBool("walk", false);
    }
	public List<GameObject> newpoints = new List<GameObject>();
    public void CheckNewPoints()
    {
        StartCoroutine("GetNewpoints");
    }
    IEnumerator GetNewpoints()
    {
        // newpoints and points become one list, so the reverse and the later Adds affect both.
        newpoints = points;
        newpoints.Reverse();
        t1 = GameObject.Find("bustrigger");
        newpoints.Add(t1);
        GameObject t2 = GameObject.Find("stop1");
        newpoints.Add(t2);
        string getname =  gameObject.name;
        if (gameObject.name == getname)
        {
            for (int i = 0; i < 3; i++)
            {
               

                yield return new WaitForSeconds(0.2f);

                string pointname = getname + "d" + (i + 1).ToString();
                print(pointname);

                GameObject point = GameObject.Find(pointname);
                if (point != null)
                {
                  
                    points.Add(point);
                }
            }
        }


        // Runs only after all lookups, so the walk sees the full route.
        DropChildren();
    }
}
