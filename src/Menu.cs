/*
 * Runs the main menu. Start keeps the screen awake and tells AdsManager the menu page is reached.
 * It also fills in PlayerPrefs defaults and matches the music and sound buttons, and the
 * background music, to the saved flags. The button handlers receive a string name and use it to
 * load scenes, buy products, switch panels or save the control type. State is shared through
 * PlayerPrefs keys such as "MusicBool", "SoundBool" and "TutorialDone", and through the static
 * isComingfromMenu flag, which Loading reads and then resets.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Stores;

public class Menu : MonoBehaviour {
    
    public GameObject menupanel;
    public GameObject settingspanel;
    
    public GameObject soundon;
    public GameObject soundoff;

    public GameObject musicon;
    public GameObject musicoff;

    public GameObject[] modes;
    public int controlselected = 1;
    public static bool sound = true;
    public static bool music = true;
    public AsyncOperation AsyncObj;

    public GameObject ForOtherLangSettings;
    public Text GameBy, CopyRights, Steering, Sound, Music;
    public Text SettingsText;

    public GameObject NoAdsForLang;
    public GameObject NoAdsForLang1;
    public Text NoAdsText;

    public GameObject MenuPanel;
    public GameObject NextPanel;



    // Use this for initialization
    void Start (){
        // NeverSleep keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AdsManager.Instance.SetStatus(ReachedPage.Menu, 0);

        // The bus choice is seeded only when missing, so an earlier choice is kept.
        if (PlayerPrefs.HasKey("SelectedBusNo")==false)
        {
            PlayerPrefs.SetInt("SelectedBusNo", 1);
        }
        // Sound and music default to 1 only when never saved, so the switches carry over. Drive
        // mode is reset to 1 on every menu start.
        PlayerPrefs.SetInt("SoundBool", PlayerPrefs.GetInt("SoundBool", 1));
        PlayerPrefs.SetInt("MusicBool", PlayerPrefs.GetInt("MusicBool", 1));
        PlayerPrefs.SetInt("DriveMode", 1);

        settingspanel.gameObject.SetActive(false);
        // A value of 0 or less, including a missing key, becomes 1, and later starts leave it at
        // 1.
        if (PlayerPrefs.GetInt("InitialPrefs") <= 0)
        {
            PlayerPrefs.SetInt("InitialPrefs", 1);
        }

        // While music is on, the off button is shown, and while it is off, the on button is shown.
        // This is the same pairing CheckMusic sets.
        if (PlayerPrefs.GetInt("MusicBool") == 1)
        {
           
            musicon.gameObject.SetActive(false);
            musicoff.gameObject.SetActive(true);
           
            SoundController.Static.PlayBg();
        }
        else if (PlayerPrefs.GetInt("MusicBool") == 0)
        {
           
            musicon.gameObject.SetActive(true);
            musicoff.gameObject.SetActive(false);
           
            SoundController.Static.Stopsound();
        }

        if (PlayerPrefs.GetInt("SoundBool") == 1)
        {
                // CheckSound("SoundOn") acts only when SoundBool is 0. With SoundBool 1 it does
                // nothing here, and the sound buttons keep their scene state.
                CheckSound("SoundOn");
        }
        else if (PlayerPrefs.GetInt("SoundBool") == 0)
        {
                // CheckSound("SoundOff") acts only when SoundBool is 1, so the buttons are set here.
                soundon.gameObject.SetActive(true);
                soundoff.gameObject.SetActive(false);
                CheckSound("SoundOff");
        }

    }

    /// <summary>
    /// The flag changes only when the request differs from the saved state. A repeated "MusicOn"
    /// while music is on does nothing, not even the click sound. The two checks cannot both run in
    /// one call, because each needs a different string.
    /// </summary>
    public void CheckMusic(string music)
    {
        if (PlayerPrefs.GetInt("MusicBool") == 0 && music == "MusicOn")
        {
            SoundController.Static.NextClickSound();
            musicon.gameObject.SetActive(false);
            musicoff.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MusicBool", 1);
            SoundController.Static.PlayBg();
            Debug.Log("MusicOn");
        }
        if (PlayerPrefs.GetInt("MusicBool") == 1 && music == "MusicOff")
        {
            SoundController.Static.NextClickSound();
            musicon.gameObject.SetActive(true);
            musicoff.gameObject.SetActive(false);
            PlayerPrefs.SetInt("MusicBool", 0);
            SoundController.Static.Stopsound();
            Debug.Log("MusicOff");
        }
    }
    /// <summary>
    /// Works like CheckMusic, but only updates the buttons and the saved flag. No audio is started
    /// or stopped here.
    /// </summary>
    public void CheckSound(string sound)
    {
        if (PlayerPrefs.GetInt("SoundBool") == 0 && sound == "SoundOn")
        {
            SoundController.Static.NextClickSound();
            soundon.gameObject.SetActive(false);
            soundoff.gameObject.SetActive(true);
            PlayerPrefs.SetInt("SoundBool", 1);
            Debug.Log("SoundOn");
        }
        if (PlayerPrefs.GetInt("SoundBool") == 1 && sound == "SoundOff")
        {
            SoundController.Static.NextClickSound();
            soundon.gameObject.SetActive(true);
            soundoff.gameObject.SetActive(false);
            PlayerPrefs.SetInt("SoundBool", 0);
            Debug.Log("SoundOff");
        }
    }
    /// <summary>
    /// With TutorialDone 0, the Loading scene opens. Since isComingfromMenu is false, Loading then
    /// picks "Tutorial". With 1, BusSelection loads directly. Any other value loads nothing.
    /// </summary>
    void NextPage()
    {
        SoundController.Static.PlayClickSound();

        if (PlayerPrefs.GetInt("TutorialDone") == 0)
        {

            AsyncObj = Application.LoadLevelAsync("Loading");
            AsyncObj.allowSceneActivation = true;
        }
        if (PlayerPrefs.GetInt("TutorialDone") == 1)
        {
            AsyncObj = Application.LoadLevelAsync("BusSelection");
            AsyncObj.allowSceneActivation = true;
        }
    }
    /// <summary>
    /// Setting the static flag makes Loading target BusSelection whatever the tutorial state.
    /// </summary>
    public void OnPlayButtonClicked()
    {
        isComingfromMenu = true;
        Application.LoadLevel("Loading");    
    }
    public static bool isComingfromMenu = false;
    /// <summary>
    /// Every name is tested against its own condition, and an unknown name does nothing. "Play" and
    /// "SettingsButton" work through Invoke, which finds the method by its string name. Renaming
    /// NextPage or ShowSettingsPanel would therefore stop these calls without a compile error.
    /// </summary>
    public void MenuMethod(string name1)
    {
        if (name1 == "Play")
        {
            Invoke("NextPage", .0001f);
        }
        if (name1 == "LeaderBoard")
        {
            SoundController.Static.NextClickSound();

            print("LeaderBoard");
        }
        if (name1 == "Achievements")
        {
            SoundController.Static.NextClickSound();
            print("Achievements");
        }
        if (name1 == "Store")
        {
            print("store");

            // The "Store" button and UnlockAllBuses pass the same product ID, 5.
            Purchaser.Instance.BuyProductID(5);
            SoundController.Static.NextClickSound();
        }
        if (name1 == "SettingsButton")
        {
            SoundController.Static.NextClickSound();
            Invoke("ShowSettingsPanel", .0001f);
        }
 
        if (name1 == "Gplus")
        {
            print("Gplus");
        }
        if (name1 == "FBShare")
        {
            print("fb");
        }
        if (name1 == "moregames")
        {
            print("moregames");
        }

        if (name1 == "remnoveads")
        {
            Purchaser.Instance.BuyProductID(0);
            print("remnoveads");

        }

    }

    /// <summary>
    /// The control choice is saved as 1 for "Left" and 2 for "Right". "close" returns to the menu
    /// panel through Invoke.
    /// </summary>
    public void SettingsMethod(string name1)
    {
        if (name1 == "SelectLanguage")
        {
            Application.LoadLevel("Selectlanguage");
        }
        if (name1 == "close")
        {
            Invoke("HideSettingsPanel", .0001f);
            SoundController.Static.NextClickSound();
        }

        if (name1 == "Left")
        {
            PlayerPrefs.SetInt("ControltypeSelected", 1);

            SoundController.Static.NextClickSound();
        }
        if (name1 == "Right")
        {
            PlayerPrefs.SetInt("ControltypeSelected", 2);
            SoundController.Static.NextClickSound();
        }
    }
    public void RateUS()
    {
        Debug.Log("Rate US");
        AdsManager.Instance.RateGame();
        SoundController.Static.NextClickSound();
    }

    public void MoreGames1()
    {
        Debug.Log("More Games1");
        SoundController.Static.NextClickSound();

    }
    public void MoreGames1Page2()
    {
        Debug.Log("MoreGames1Page2");
        SoundController.Static.NextClickSound();

    }
    public void MoreGames2Page2()
    {
        Debug.Log("MoreGames2Page2");
        AdsManager.Instance.ShowMoreGames();
        SoundController.Static.NextClickSound();

    }
    public void UnlockAllBuses()
    {
        Purchaser.Instance.BuyProductID(5);
        Debug.Log("UnlockAllBuses");
        SoundController.Static.NextClickSound();

    }
    public void UnlockEverything()
    {
        Debug.Log("UnlockEverything");
        SoundController.Static.NextClickSound();

    }

    /// <summary>
    /// Swaps to the second menu page. PrevBtnClicked swaps back, and only one of the two panels is
    /// active at a time.
    /// </summary>
    public void NextBtnClicked()
    {
        MenuPanel.SetActive(false);
        NextPanel.SetActive(true);
        SoundController.Static.NextClickSound();

    }

    public void PrevBtnClicked()
    {
        MenuPanel.SetActive(true);
        NextPanel.SetActive(false);
        SoundController.Static.NextClickSound();
    }

    /// <summary>
    /// The settings panel and the menu panel are always toggled as a pair, so exactly one of them
    /// is visible.
    /// </summary>
    void ShowSettingsPanel()
    {
        settingspanel.gameObject.SetActive(true);
        menupanel.gameObject.SetActive(false);

    }

    void HideSettingsPanel()
    {
        settingspanel.gameObject.SetActive(false);
        menupanel.gameObject.SetActive(true);
    }

    public void SettingsStore(){

        Application.LoadLevel("Store");
        SoundController.Static.NextClickSound();



    }

	}
