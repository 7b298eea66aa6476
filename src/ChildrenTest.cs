/*
 * Drives a child character through boarding and leaving a bus as a chain of coroutines. Start
 * gathers seat waypoints named after the object. EnterIntoBus opens the selected bus's door, walks
 * the child to the scene object "bustrigger", then moves it hop by hop along those waypoints to a
 * seated pose, and finally shows the driving buttons and switches the camera. CheckNewPoints
 * builds the exit route from the same list, and DropChildren walks it. Every move goes through
 * MoveObject, and Start must have filled points before either walk begins, because both walks read
 * the list as it stands.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildrenTest : MonoBehaviour {

	/// <summary>
	/// Awake replaces any Inspector value with the Animator on this same object.
	/// </summary>
	public Animator anim;

	public Transform goal;


	public GameObject t1;
    GameObject carCamera;
    /// <summary>
    /// Set in Awake; with several children in the scene, the last one to wake is the one kept here.
    /// </summary>
    public static ChildrenTest instance;
    public GameObject ColliderObj;
    public GameObject ButtonsObj;
    /// <summary>
    /// One door per bus number. Only the field matching SelectedBusNo is read, so the others may
    /// stay empty, but the matching one needs an Animator.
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
    void Awake()
    {
		anim=GetComponent<Animator> ();
		instance = this;
	

		// Needs an RCCCamManager in the scene at wake time; otherwise FindObjectOfType returns
		// null and reading .gameObject throws.
		carCamera = FindObjectOfType<RCCCamManager>().gameObject;
    }
    /// <summary>
    /// Seat waypoints in the order found. The boarding walk uses them as they are, and GetNewpoints
    /// reverses them in place for the exit walk.
    /// </summary>
    public  List<GameObject> points = new List<GameObject>();
  
    /// <summary>
    /// As a coroutine the search takes about a second (five 0.2 s waits). For an object named Kid
    /// it looks up Kid1 to Kid5. GameObject.Find sees only active objects, and missing names are
    /// skipped, so finding only Kid1 and Kid3 gives two points.
    /// </summary>
    IEnumerator Start()
    {
     

        string getname = gameObject.name;
        if (gameObject.name == getname)
        {
            for (int i = 0; i < 5; i++)
            {
                		yield return new WaitForSeconds (0.2f);
             
                string pointname = getname + (i + 1).ToString();

                GameObject point = GameObject.Find(pointname);
                if (point != null)
                {
                    points.Add(point);
                   
                }
            }
        }
	

    }

  
    /// <summary>
    /// A SelectedBusNo value outside 1 to 20 opens no door, but the walk below still runs.
    /// </summary>
    IEnumerator EnterIntoBus()
    {
		if(PlayerPrefs.GetInt("SelectedBusNo")==1)
		{
			CarDoor1.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
				
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
		{
			CarDoor2.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
		{
			CarDoor3.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
		{
			CarDoor4.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
		{
			CarDoor5.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
		{
			CarDoor6.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
		{
			CarDoor7.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
		{
			CarDoor8.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 9)
		{
			CarDoor9.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 10)
		{
			CarDoor10.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 11)
		{
			CarDoor11.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 12)
		{
			CarDoor12.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 13)
		{
			CarDoor13.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 14)
		{
			CarDoor14.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 15)
		{
			CarDoor15.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 16)
		{
			CarDoor16.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 17)
		{
			CarDoor17.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 18)
		{
			CarDoor18.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 19)
		{
			CarDoor19.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}
		if (PlayerPrefs.GetInt("SelectedBusNo") == 20)
		{
			CarDoor20.gameObject.GetComponent<Animator>().SetInteger("OpenDoor", 1);
		}

        yield return new WaitForSeconds(0.1f);
        anim.SetBool("walk", true);
        anim.speed = 1f;

        t1 = GameObject.Find("bustrigger");
       // This move is awaited, so the seat hops begin only after arrival. Its length grows with
       // the route: three points give 1 + 3 × 0.5 = 2.5 s.
       yield return StartCoroutine(MoveObject(gameObject.transform, transform.position, t1.transform.position, 1 + points.Count * 0.5f, transform.rotation, t1.transform.rotation));
	
   		yield return new WaitForSeconds(0.85f);
        // Each hop is started but not awaited. The 0.85 s wait before the next hop matches the
        // 0.85 s move, so each hop starts roughly where the previous one ended.
        for (int i = 0; i < points.Count; i++)
        {
            yield return new WaitForSeconds(0.85f);
            StartCoroutine(MoveObject(gameObject.transform, transform.position, points[i].transform.position, 0.85f, transform.rotation, points[i].transform.rotation));
            // Setting the parent keeps the world position, so the running lerp, which writes world
            // position, is unaffected, and the child then follows the seat's transform.
            transform.parent = points[i].transform;
            // On the last hop the extra 0.85 s lets the move finish before the sit trigger. With
            // an empty points list no hop runs, so walk stays true and sit is never triggered.
            if (i == points.Count - 1)
            {
                yield return new WaitForSeconds(0.85f);

                anim.SetBool("walk", false);
                anim.SetTrigger("sit");

            }
        }

        yield return new WaitForSeconds(3f);
		print("now you have to show controls");
      
        // Reached about 3 s after sitting: the boarding collider is turned off and the driving
        // buttons are shown.
        ColliderObj.gameObject.SetActive(false);
        ButtonsObj.gameObject.SetActive(true);
        carCamera.GetComponent<RCCCamManager>().cameraChangeCount = -1;
        carCamera.GetComponent<RCCCamManager>().ChangeCamera();
    }

    /// <summary>
    /// Moves and turns a transform over time seconds. rate is the share of the move covered per
    /// second, so time 2 gives 0.5 per second, about 120 frames at 60 fps. Both Lerp calls clamp t
    /// to 0..1, so the frame where i passes 1 lands exactly on the end pose. The start pose is
    /// fixed at the call, and a time of 0 makes rate infinite, so the object jumps to the end in
    /// one frame.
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
    /// Visits each object in test one second apart with a one-second move, so each move ends about
    /// when the next starts; t1 is left holding the last object.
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


    /// <summary>
    /// Started by name, so StopCoroutine with the same string can stop it.
    /// </summary>
    public  void DropChildren()
    {
        StartCoroutine("MoveChildsDestination");
    }

    /// <summary>
    /// Unparents first so the child stops following the seat, then walks every entry of newpoints.
    /// </summary>
    IEnumerator MoveChildsDestination()
    {

        print("change camera here");
        transform.parent = null;
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < newpoints.Count; i++)
        {

            yield return new WaitForSeconds(0.85f);
            // Faces the child opposite the waypoint's own direction by taking 180 from its yaw: a
            // waypoint at yaw 90 gives -90, the same heading as 270.
            Quaternion rot = Quaternion.Euler(newpoints[i].transform.eulerAngles.x, newpoints[i].transform.eulerAngles.y - 180, newpoints[i].transform.eulerAngles.z);                          
            anim.SetBool("walk", true);
            StartCoroutine(MoveObject(gameObject.transform, transform.position, newpoints[i].transform.position, 1, transform.rotation, rot));
            // The pause grows with route length: eight points give 2.4 s, plus the 0.85 s above,
            // between 1 s moves.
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
        // Assignment copies the reference, not the list. Reverse therefore reverses points too,
        // and the later points.Add calls also extend the route. For Kid1, Kid2 and Kid3 the route
        // becomes Kid3, Kid2, Kid1, bustrigger, stop1, then whichever of Kidd1 to Kidd3 exist. A
        // second call reverses this already extended list.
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

                string pointname = getname  + "d" + (i + 1).ToString();
                print(pointname);

                GameObject point = GameObject.Find(pointname);
                if (point != null)
                {
                  
                    points.Add(point);
                }
            }
        }


        // Called only after the three 0.2 s lookups, so the exit walk sees the full route.
        DropChildren();
    }
}
