using UnityEngine;

public class IntroManager : MonoBehaviour
{
    public GameObject IntroDriverObj;
    public GameObject[] SceneObj;
    // Use this for initialization

    void Start()
    {
        // Hides every listed intro scene object once at start; a null entry in the array throws
        // and leaves the remaining objects active.
        for (int i = 0; i < SceneObj.Length; i++)
        {
            SceneObj[i].gameObject.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
