/*
 * When a trigger tagged "PassengerDisable" is entered, the object returns to its start position,
 * hides itself, saves its name to PlayerPrefs, swaps ColliderObj off and ButtonsObj on, resets the
 * camera, and reactivates after 20 seconds.
 */
using UnityEngine;

public class PassengerDisable : MonoBehaviour
{
    private Vector3 pos;

    private GameObject carCamera;

    public GameObject ColliderObj;
    public GameObject ButtonsObj;
    // Start is called before the first frame update
    void Start()
    {
        // The start position is captured once, so every later trigger puts the object back where
        // it first stood.
        pos = transform.position;
        carCamera = FindObjectOfType<RCCCamManager>().gameObject;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "PassengerDisable")
        {
            transform.position = pos;
            gameObject.SetActive(false);
            PlayerPrefs.SetString("PassengerName", gameObject.name);
            Debug.Log(PlayerPrefs.GetString("PassengerName"));
            ColliderObj.gameObject.SetActive(false);
            ButtonsObj.gameObject.SetActive(true);
            carCamera.GetComponent<RCCCamManager>().cameraChangeCount = -1;
            carCamera.GetComponent<RCCCamManager>().ChangeCamera();

            Invoke("EnableChar", 20f);
        }

    }

    void EnableChar()
    {
        gameObject.SetActive(true);
    }
}
