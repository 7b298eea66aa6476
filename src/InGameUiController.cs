/*
 * Runs the in-game HUD of a bus-driving scene. Button presses arrive as strings through
 * NewBtnActions, which stores the gear in the DriveMode PlayerPrefs key, toggles indicator and
 * headlight state, pauses or resumes time, and loads scenes. Update polls DriveMode every frame to
 * light the matching drive or reverse button, and hides the minimap circle while the
 * task-complete, loss or pause panel is active. Indicator blinking runs through InvokeRepeating
 * calls to RightIndicator or LeftIndicator, which set the selected bus's lamp intensity by the
 * parity of the shared CountForIndi counter. Each bus-specific step reads SelectedBusNo and
 * changes only the field numbered 1 to 8 that matches it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameUiController : MonoBehaviour
{
    /// <summary>
    /// HUD objects in On/Off or Green/Red pairs; the code keeps one object of each pair active to
    /// show the current state. PauseObj is the pause panel, and its active flag also decides
    /// whether the minimap is shown.
    /// </summary>
    public GameObject GreenDrive, RedDrive, GreenRev, RedRev, RightIndicatorOn, RightIndicatorOff, LeftIndicatorOn, LeftIndicatorOff, LightOn, LightOff, PauseObj;
    /// <summary>
    /// Indicator lamps for buses 1 to 8. Each must carry a Light component, because blinking works
    /// by setting its intensity to 0 or 1 rather than by deactivating the object.
    /// </summary>
    public GameObject Bus1LeftInd, Bus1RightInd, Bus2LeftInd, Bus2RightInd, Bus3LeftInd, Bus3RightInd, Bus4LeftInd, Bus4RightInd, Bus5LeftInd, Bus5RightInd, Bus6LeftInd, Bus6RightInd, Bus7LeftInd, Bus7RightInd, Bus8LeftInd, Bus8RightInd;
    /// <summary>
    /// Headlight objects indexed by bus number: LightObj belongs to bus 1 and LightObjN to bus N.
    /// They are switched with SetActive.
    /// </summary>
    public GameObject LightObj, LightObj2, LightObj3, LightObj4, LightObj5, LightObj6, LightObj7, LightObj8, LightObj9, LightObj10;
    /// <summary>
    /// Toggle states for the left indicator, right indicator and headlights. After any indicator
    /// press at most one indicator flag is true, because pressing one side clears the other.
    /// </summary>
    public bool leftIndBool, RightIndBool, LightBool;
    /// <summary>
    /// TaskComplete, GameLoss and PauseObj are the panels Update checks before showing
    /// MiniMapCircle.
    /// </summary>
    public GameObject TaskComplete, GameLoss, MiniMapCircle;
    /// <summary>
    /// Blink counter shared by both indicator callbacks: odd counts darken the lamp and even counts
    /// light it. It is never reset, so a new blink starts on whichever phase the current parity
    /// gives.
    /// </summary>
    public int CountForIndi;


	// Use this for initialization
    void Start()
    {
        // Reports the InGame page to the AdsManager singleton before any HUD setup is done.
        AdsManager.Instance.SetStatus(ReachedPage.InGame, 0);
        RightIndicatorOn.SetActive(false);
        LeftIndicatorOn.SetActive(false);
        // Every scene start forces the gear back to drive and overwrites any DriveMode saved by an
        // earlier run, including a Retry reload.
        PlayerPrefs.SetInt("DriveMode", 1);

        // Sets the same button states that Update shows for DriveMode 1, so the first frame
        // already matches the stored gear.
        GreenDrive.gameObject.SetActive(true);
        RedDrive.gameObject.SetActive(false);
        GreenRev.gameObject.SetActive(false);
        RedRev.gameObject.SetActive(true);
        RightIndBool = false;
        leftIndBool = false;
        LightBool = false;
        LightOn.SetActive(false);
    }
	
	// Update is called once per frame
    void Update()
    {
        // DriveMode is read from PlayerPrefs every frame rather than kept in a field. Any code
        // that writes the key therefore changes the buttons on the next frame. A value other than
        // 0 or 1 matches neither branch and leaves the buttons as they were.
        if (PlayerPrefs.GetInt("DriveMode") == 1)
        {
            GreenDrive.gameObject.SetActive(true);
            RedDrive.gameObject.SetActive(false);
            GreenRev.gameObject.SetActive(false);
            RedRev.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("DriveMode") == 0)
        {
            GreenDrive.gameObject.SetActive(false);
            RedDrive.gameObject.SetActive(true);
            GreenRev.gameObject.SetActive(true);
            RedRev.gameObject.SetActive(false);
        }

        // The minimap circle shows only while none of the three panels is active in the hierarchy.
        // activeInHierarchy also reports false for a panel whose parent is inactive.
        if (TaskComplete.activeInHierarchy == true || GameLoss.activeInHierarchy == true || PauseObj.activeInHierarchy)
        {
            MiniMapCircle.SetActive(false);
        }
        else
        {
            MiniMapCircle.SetActive(true);
        }
    }

    // Button actions for In-game UI
    public void NewBtnActions(string BtnAction)
    {
        // Each action string is tested in its own if with no else. Because the strings differ, at
        // most one branch runs per call. Unknown strings do nothing, and the comparison is
        // case-sensitive.
        if (BtnAction == "DriveActiv")
        {
            Debug.Log("DriveMode");
            // 1 means drive and 0 means reverse; Update picks up the change on the next frame.
            PlayerPrefs.SetInt("DriveMode", 1);
        }
        if (BtnAction == "RevActiv")
        {
            PlayerPrefs.SetInt("DriveMode", 0);
            Debug.Log("Reverse");
        }
        if (BtnAction == "Pause")
        {
            Debug.Log("Pause");
            PauseBtnAction();
        }
        if (BtnAction == "Resume")
        {
            // Restores normal time after PauseBtnAction set it to 0, then hides the pause panel so
            // Update shows the minimap again.
            Time.timeScale = 1;
            PauseObj.gameObject.SetActive(false);
        }
        if (BtnAction == "Home")
        {
            // Time.timeScale is global and survives scene loads, so it is reset to 1 first.
            // Otherwise a scene loaded from the paused panel would start frozen.
            Time.timeScale = 1;
            Debug.Log("Home");
            Application.LoadLevel("Menu");
        }
        if (BtnAction == "Retry")
        {
            Time.timeScale = 1;
            Debug.Log("Retry");
            // Reloads the current scene by name. Start runs again, so the gear and the indicator
            // and light flags go back to their defaults.
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (BtnAction == "Lefti")// Left Indicator
        {
            // Pressing left, whether to turn it on or off, first stops any right blink and darkens
            // the selected bus's right lamp, so both sides never blink together.
            CancelInvoke("RightIndicator");
            RightIndBool = false;
            RightIndicatorOn.SetActive(false);
            RightIndicatorOff.SetActive(true);
            if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
            {
                Bus1RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
            {
                Bus2RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
            {
                Bus3RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
            {
                Bus4RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
            {
                Bus5RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
            {
                Bus6RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
            {
                Bus7RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
            {
                Bus8RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            // Each press flips the flag: an odd number of presses starts the blink and an even
            // number stops it.
            leftIndBool = !leftIndBool;
            if (leftIndBool == true)
            {
                // With delay 0 and repeat 1, LeftIndicator runs at once and then once per second
                // of scaled time. It therefore stops ticking while timeScale is 0.
                InvokeRepeating ("LeftIndicator", 0, 1);
                LeftIndicatorOn.SetActive(true);
                LeftIndicatorOff.SetActive(false);
            }
            if(leftIndBool == false)
            {
                // Cancelling can leave the lamp at intensity 1 in the middle of a blink, so the
                // selected bus's left lamp is forced to 0 below.
                CancelInvoke("LeftIndicator");
                LeftIndicatorOn.SetActive(false);
                LeftIndicatorOff.SetActive(true);
                if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
                {
                    Bus1LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
                {
                    Bus2LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
                {
                    Bus3LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
                {
                    Bus4LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
                {
                    Bus5LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
                {
                    Bus6LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
                {
                    Bus7LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
                {
                    Bus8LeftInd.gameObject.GetComponent<Light>().intensity = 0;
                }
            }

        }
        if (BtnAction == "Righti")// Right Indicator
        {
            // Mirrors the left-indicator branch with the sides swapped: the left blink is stopped
            // and its lamp darkened before the right flag is toggled.
            CancelInvoke("LeftIndicator");
            leftIndBool = false;
            LeftIndicatorOn.SetActive(false);
            LeftIndicatorOff.SetActive(true);
            if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
            {
                Bus1LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
            {
                Bus2LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
            {
                Bus3LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
            {
                Bus4LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
            {
                Bus5LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
            {
                Bus6LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
            {
                Bus7LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
            {
                Bus8LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            RightIndBool = !RightIndBool;
            if(RightIndBool == true)
            {
                // Starts the right blink immediately, with one callback per second of scaled time.
                InvokeRepeating("RightIndicator", 0, 1);
                RightIndicatorOn.SetActive(true);
                RightIndicatorOff.SetActive(false);
            }
            if (RightIndBool == false)
            {
                // Forces the right lamp to 0 for the same reason as the left branch, since
                // cancelling can stop it while lit.
                CancelInvoke("RightIndicator");
                RightIndicatorOn.SetActive(false);
                RightIndicatorOff.SetActive(true);
                if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
                {
                    Bus1RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
                {
                    Bus2RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
                {
                    Bus3RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
                {
                    Bus4RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
                {
                    Bus5RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
                {
                    Bus6RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
                {
                    Bus7RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
                {
                    Bus8RightInd.gameObject.GetComponent<Light>().intensity = 0;
                }
                
            }
        }

        // Headlights are switched by activating the whole LightObj object for the selected bus,
        // not by changing intensity as the indicators do.
        if (BtnAction == "Light")// Light
        {
            // LightBool starts false in Start, so the first press turns the lights on.
            LightBool = !LightBool;
            if(LightBool == true)
            {
                LightOn.SetActive(true);
                LightOff.SetActive(false);
                // If SelectedBusNo is outside 1 to 8, the HUD buttons still flip but no bus light
                // changes.
                if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
                {
                    LightObj.SetActive(true);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
                {
                    LightObj2.SetActive(true);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
                {
                    LightObj3.SetActive(true);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
                {
                    LightObj4.SetActive(true);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
                {
                    LightObj5.SetActive(true);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
                {
                    LightObj6.SetActive(true);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
                {
                    LightObj7.SetActive(true);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
                {
                    LightObj8.SetActive(true);
                }
            }

            // The off path reads SelectedBusNo again at the moment of the press and deactivates
            // only that bus's headlight object.
            if(LightBool == false)
            {
                LightOn.SetActive(false);
                LightOff.SetActive(true);
                if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
                {
                    LightObj.SetActive(false);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
                {
                    LightObj2.SetActive(false);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
                {
                    LightObj3.SetActive(false);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
                {
                    LightObj4.SetActive(false);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
                {
                    LightObj5.SetActive(false);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
                {
                    LightObj6.SetActive(false);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
                {
                    LightObj7.SetActive(false);
                }
                if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
                {
                    LightObj8.SetActive(false);
                }
            }
        }
    }

    void RightIndicator()
    {
        // Example: with CountForIndi at 4, this call raises it to 5, which is odd, so the lamp
        // goes dark. The next call, one second later, makes it 6 and lights it. Wrapping past
        // int.MaxValue keeps the alternation, because negative odd values give -1, not 0.
        CountForIndi++;
        if (CountForIndi % 2 == 0)
        {
            // Intensity 1 lights the lamp and 0 darkens it. Only the selected bus's right lamp
            // changes.
            if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
            {
                Bus1RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
            {
                Bus2RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
            {
                Bus3RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
            {
                Bus4RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
            {
                Bus5RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
            {
                Bus6RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
            {
                Bus7RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
            {
                Bus8RightInd.gameObject.GetComponent<Light>().intensity = 1;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
            {
                Bus1RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
            {
                Bus2RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
            {
                Bus3RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
            {
                Bus4RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
            {
                Bus5RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
            {
                Bus6RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
            {
                Bus7RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
            {
                Bus8RightInd.gameObject.GetComponent<Light>().intensity = 0;
            }
        }
    }

    void LeftIndicator()
    {
        // Uses the same counter as RightIndicator. Each indicator press cancels the other side's
        // invoke, so at most one of the two callbacks is scheduled and advancing the count.
        CountForIndi++;
        if (CountForIndi % 2 == 0)
        {
            // On even counts the selected bus's left lamp is lit; otherwise it is set to intensity
            // 0.
            if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
            {
                Bus1LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
            {
                Bus2LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
            {
                Bus3LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
            {
                Bus4LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
            {
                Bus5LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
            {
                Bus6LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
            {
                Bus7LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
            {
                Bus8LeftInd.gameObject.GetComponent<Light>().intensity = 1;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("SelectedBusNo") == 1)
            {
                Bus1LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 2)
            {
                Bus2LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 3)
            {
                Bus3LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 4)
            {
                Bus4LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 5)
            {
                Bus5LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 6)
            {
                Bus6LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 7)
            {
                Bus7LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
            if (PlayerPrefs.GetInt("SelectedBusNo") == 8)
            {
                Bus8LeftInd.gameObject.GetComponent<Light>().intensity = 0;
            }
        }
    }

    // Pause In game UI 
    void PauseBtnAction()
    {
        // Setting timeScale to 0 freezes the indicator invokes and any time-scaled motion until
        // Resume, Home or Retry sets it back to 1.
        Time.timeScale = 0;
        PauseObj.gameObject.SetActive(true);
    }



    /// <summary>
    /// Meant for a UI button; it plays the horn through SoundController's static instance.
    /// </summary>
    public void Horn()
    {
        SoundController.Static.HornClickSound();
    }
    
}
