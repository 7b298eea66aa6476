/*
 * Moves the active children to bus stop markers once the player's car exists. Start counts the
 * children active in the hierarchy, and Update waits for an RCCCarCameraConfig object before
 * GetBusQueuePoints pairs each active child with a "stop" object in order. MoveTowardsBus walks
 * the children one at a time, sliding each to its stop with MoveObject and sending it
 * EnterIntoBus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildrenManager : MonoBehaviour {

    public GameObject[] children;
    int activechildren;
    public List<GameObject> activechilds = new List<GameObject>();
    public List<GameObject> queuepos = new List<GameObject>();
    public Transform PlayerObj;

    // Use this for initialization
    void Start()
    {
        CheckForChildrenActive();
    }

    void Test()
    {
       
    }

    void CheckForChildrenActive()
    {
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].gameObject.activeInHierarchy)
            {
                activechildren++;
                activechilds.Add(children[i].gameObject);
            }
        }
    }

    public GameObject[] totalstopobjs = new GameObject[5];
    public void GetBusQueuePoints()
    {
        for (int i = 0; i < 5; i++)
        {
            // GameObject.Find sees only active objects and returns null when none matches; the
            // active child count must not exceed these five slots, since the next loop reads one
            // stop per child.
            totalstopobjs[i] = GameObject.Find("stop" + (i + 1).ToString());

            if (i >= activechildren)
            {
            }
        }

        for (int i = 0; i < activechildren; i++)
        {
            queuepos.Add(totalstopobjs[i].gameObject);
        }


    }
    int f;


    IEnumerator MoveTowardsBus()
    {
        yield return new WaitForSeconds(2f);
        f = 0;
        while (f < activechildren)
        {
            yield return new WaitForSeconds(.4f);
            activechilds[f].gameObject.GetComponent<Animator>().SetBool("walk", true);
            activechilds[f].gameObject.GetComponent<Animator>().speed = 1.6f;
            // With a 0.1 second move, each child reaches its stop before EnterIntoBus is sent 0.4
            // seconds later; children start 0.8 seconds apart after a two second wait.
            StartCoroutine(MoveObject(activechilds[f].gameObject.transform, activechilds[f].transform.position, queuepos[f].transform.position, .1f,activechilds[f].transform.rotation,queuepos[f].transform.rotation));
            yield return new WaitForSeconds(.4f);
            activechilds[f].gameObject.SendMessage("EnterIntoBus");
            f++;
        }

    }

    void Update()
    {
        // The null check on PlayerObj makes this branch run only once, so queuepos is filled only
        // once.
        if (PlayerObj == null && FindObjectOfType<RCCCarCameraConfig>() != null)
        {
            PlayerObj = FindObjectOfType<RCCCarCameraConfig>().transform;
            GetBusQueuePoints();
        }
    }


    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time,Quaternion startrot,Quaternion endrot)
    {
        float i = 0.0f;
        // For time 0.1 at 60 frames per second, i grows by about 0.17 per frame and passes 1 after
        // six frames; Lerp clamps i, so the last frame lands exactly on the end pose.
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            thisTransform.rotation = Quaternion.Lerp(startrot, endrot, i);
            yield return null;
        }
    }
}
