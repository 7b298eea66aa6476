/*
 * Keeps the camera trailing its target at a fixed world height, always facing it.
 */
using UnityEngine;

public class Newcamera : MonoBehaviour
{
    public Transform target;
    public float height = 0.5f;

    void Start()
    {
        
    }

    void LateUpdate()
    {
        // Height is absolute world Y, not relative to the target; the camera sits 6 units toward
        // negative Z.
        transform.position = new Vector3(target.position.x, height, target.position.z - 6);
        transform.LookAt(target);
    }
}
