/*
 * Works like the other children manager but gathers stops in Start, so the stop objects must
 * already be active then. Only "stop1" to "stop4" are read, stops beyond the active child count
 * are switched off, and each active child is later moved to its stop over three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildrenManager1 : MonoBehaviour {

    public GameObject[] children;
    int activechildren;
    public List<GameObject> activechilds = new List<GameObject>();
    public List<GameObject> queuepos = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        CheckForChildrenActive();
        GetBusQueuePoints();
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
        // At most four active children fit here, since the fifth slot of totalstopobjs stays empty
        // and the next loop reads one stop per child.
        for (int i = 0; i < 4; i++)
        {
            // Find returns null for a missing or inactive object, so each of the four stops must
            // exist and be active at Start.
            totalstopobjs[i] = GameObject.Find("stop" + (i + 1).ToString());

            if (i >= activechildren)
            {
                totalstopobjs[i].gameObject.SetActive(false);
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
            // The three second move outlasts the 0.4 second wait, so EnterIntoBus reaches each
            // child while it is still moving, and the next child starts before the previous one
            // arrives.
            StartCoroutine(MoveObject(activechilds[f].gameObject.transform, activechilds[f].transform.position, queuepos[f].transform.position, 3f,activechilds[f].transform.rotation,queuepos[f].transform.rotation));
            yield return new WaitForSeconds(.4f);
            activechilds[f].gameObject.SendMessage("EnterIntoBus");
            f++;
        }

    }

    void Update()
    {
    }


    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time,Quaternion startrot,Quaternion endrot)
    {
        float i = 0.0f;
        // For time 3 at 60 frames per second, i grows by about 0.0056 per frame and reaches 1
        // after about 180 frames.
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
