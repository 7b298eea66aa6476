/*
 * Handles dropping off the passenger once the bus's "FrontCheck" collider stays inside this
 * trigger. The first qualifying contact schedules a 3.5-second delay, after which the chosen child
 * passenger is placed at the selected bus's drop point and the stop is shut down. A further 3
 * seconds later the completion step runs: it shows the buttons and task-complete object, resets
 * the camera, requests a level-complete ad, hides the minimap item and reports the score and bus
 * achievements. The static counter shared by all instances opens the popup on every third
 * drop-off.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DropCheck : MonoBehaviour {
    public bool TempBoolForLevelComplete;
    public int LevelCompleteCount;
    GameObject carCamera;
    public int temp;
    public int LevelCompleteCountNew;
    public GameObject Buttons;
    public GameObject TouchedObj;
    public GameObject ColliderObj;
    public GameObject BusStop;

    public Transform Child1;
    public Transform Child2;
    public GameObject TaskCompObj;
    public GameObject UEPopUp;
    /// <summary>
    /// Static, so it is shared by every DropCheck and is not reset in Start; it carries the
    /// drop-off count from one stop to the next.
    /// </summary>
    static int ShowUECount;
    void Start () {
        TempBoolForLevelComplete = true;
        carCamera = FindObjectOfType<RCCCamManager> ().gameObject;
        LevelCompleteCount = 0;
        LevelCompleteCountNew = 0;
    }
    private void OnEnable()
    {
        TouchedObj.SetActive(true);
        ColliderObj.SetActive(true);
        BusStop.SetActive(true);

    }
    void OnTriggerStay(Collider Coll)
    {
        if(Coll.transform.tag == "FrontCheck")
        {
            Debug.Log("Stoop");
            // The flag is set true only in Start, and OnEnable does not restore it, so each
            // instance schedules the drop-off at most once.
            if (TempBoolForLevelComplete)
            {
                
                // Invoked by method name, so renaming LevelCompletCount breaks this call silently.
                Invoke("LevelCompletCount", 3.5f);
                TempBoolForLevelComplete = false;
            }
        }
    }
    void LevelCompletCount()
    {
        Debug.Log("CallLevelCoplete");
        Debug.Log(GameObject.FindGameObjectWithTag("Player").gameObject.name);
        Debug.Log(GameObject.FindGameObjectWithTag("Player").transform.parent.gameObject.name);

        // The bus is found by name from the saved number, so SelectedBusNo 3 looks for "Car3";
        // both children are moved to its DropPos before one is chosen.
        Child1.gameObject.transform.position = GameObject.Find("Car" + PlayerPrefs.GetInt("SelectedBusNo")).GetComponent<RCCCarControllerV2>().DropPos.transform.position;
        Child2.gameObject.transform.position = GameObject.Find("Car" + PlayerPrefs.GetInt("SelectedBusNo")).GetComponent<RCCCarControllerV2>().DropPos.transform.position;

        // If PassengerName matches neither child, neither one's active state is changed.
        if (PlayerPrefs.GetString("PassengerName") == "Child1")
        {
            Child1.gameObject.SetActive(true);
            Child2.gameObject.SetActive(false);
        }
       else if (PlayerPrefs.GetString("PassengerName") == "Child2")
        {
            Child2.gameObject.SetActive(true);
            Child1.gameObject.SetActive(false);
        }

        Buttons.gameObject.SetActive(false);
        if (ColliderObj.activeInHierarchy)
        {
            ColliderObj.SetActive(false);
        }
        BusStop.SetActive(false);
        ShowUECount++;
        // Counting one per drop-off, the third drop-off reaches 3, shows the popup and sets the
        // counter back to 0.
        if(ShowUECount >= 3)
        {
            UEPopUp.SetActive(true);
            ShowUECount = 0;
        }



        TouchedObj.gameObject.GetComponent<BoxCollider>().enabled = false;
        // The index is set before ChangeCamera is called, so that call uses the new value;
        // LevelCompleteCheck later sets it to -1 the same way.
        carCamera.GetComponent<RCCCamManager>().cameraChangeCount = 4;
        carCamera.GetComponent<RCCCamManager>().ChangeCamera();
        // This delay starts only after the 3.5-second delay, so completion comes about 6.5 seconds
        // after the first contact.
        Invoke("LevelCompleteCheck",3f);
    }

    void LevelCompleteCheck()
    {




        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay, 0);
        Buttons.gameObject.SetActive(true);
        carCamera.GetComponent<RCCCamManager>().cameraChangeCount = -1;
        carCamera.GetComponent<RCCCamManager>().ChangeCamera();
        TouchedObj.gameObject.GetComponent<BoxCollider>().enabled = false;
        this.enabled = false;
        TaskCompObj.SetActive(true);
        GetComponent<bl_MiniMapItem>().HideItem();


        PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(PlayerPrefs.GetInt("TotalCoins"), null);



        // Each flag is checked on its own, so one call can unlock several achievements, from index
        // 0 up to 4.
        if (PlayerPrefs.GetInt("Bus2") == 1)
        {
            
            PlayGameServicesHandler.Instance.UnlockAchievement(0);
        }
        if (PlayerPrefs.GetInt("Bus4") == 1)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(1);
        }
        if (PlayerPrefs.GetInt("Bus5") == 1)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(2);
        }
        if (PlayerPrefs.GetInt("Bus8") == 1)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(3);
        }
        if (PlayerPrefs.GetInt("Bus10") == 1)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(4);
        }
    }



}
