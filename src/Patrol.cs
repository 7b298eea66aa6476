/*
 * Walks the object back and forth between Pos1 and Pos2 at Speed units per second, facing its
 * target. A collision with a "Player" object pauses the walk for 5 seconds. A positive splDelay is
 * sent to the Animator half a second after start.
 */
using UnityEngine;

public class Patrol : MonoBehaviour
{
    public float Speed = 1.0f;

    public Vector3 Target;

    public Transform Pos1;
    public Transform Pos2;

    Animator MyAnimator;

    public int splDelay;

    bool isPlayerHit;

    // Start is called before the first frame update
    void Start()
    {
        Target = Pos2.transform.position;

        if (splDelay > 0)
        {
            Invoke("addDelay", 0.5f);
        }
    }

    void addDelay()
    {
        GetComponent<Animator>().SetInteger("CurAnim", splDelay);
        GetComponent<Animator>().SetTrigger("Transit");
    }

    // Update is called once per frame
    void Update()
    {
        if (!isPlayerHit)
        {
            transform.position = Vector3.MoveTowards(transform.position, Target, Time.deltaTime * Speed);
            transform.LookAt(Target);

            // The target flips within 3 units, so the object turns before it reaches the exact
            // waypoint.
            if (Vector3.Distance(transform.position, Target) < 3)
            {
                if (Target == Pos1.position)
                {
                    Target = Pos2.position;
                }
                else
                {
                    Target = Pos1.position;
                }
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            isPlayerHit = true;
            Invoke("AIEnable", 5);
        }
    }

    void AIEnable()
    {
        isPlayerHit = false;
    }
}
