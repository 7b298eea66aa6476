/*
 * Sets up the level selection screen from values saved in PlayerPrefs. Start reads the saved
 * language number to show or hide a header and to set the caption's text and font size. It then
 * makes sure at least one level counts as unlocked, and gives every image past that count the lock
 * sprite. A click on an image whose sprite is not the lock sprite stores its level number as
 * "SelectedLevel" and loads the bus selection scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection: MonoBehaviour
{
    public string lvname;
    public static int level = 1;
    public Sprite lockimg;
    public Image[] levels;
    public AsyncOperation AsyncObj;

    

    public GameObject StoreHeaderForLang;
    public Text StoreText;

    // Use this for initialization
    void Start()
    {


        // GetInt returns 0 for a key that was never saved. So only language 1 hides the header,
        // and every other value, 0 included, shows it.
        if (PlayerPrefs.GetInt("SelectedLanguage") == 1)
        {

            StoreHeaderForLang.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") != 1)
        {

            StoreHeaderForLang.gameObject.SetActive(true);
        }
       
       
        // Only values 2 to 10 change the caption, and other values keep the scene's text. Value 9
        // changes the text but keeps the existing font size.
        if (PlayerPrefs.GetInt("SelectedLanguage") == 2) //Arabic
        {

            StoreText.text = "اختار مستوى";
            StoreText.fontSize = 50;
           
        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 3) //Japanese
        {
            StoreText.text = "選択レベル";
            StoreText.fontSize = 55;
         
         
        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 4) //French
        {
            StoreText.text = "Choisir le niveau";
            StoreText.fontSize = 40;
           

        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 5) //Finnish
        {
            StoreText.text = "Valitse taso";
            StoreText.fontSize = 40;
         
         
        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 6) //German
        {
            StoreText.text = "Stufe auswählen";
            StoreText.fontSize = 35;
         

        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 7) //Italian
        {
            StoreText.text = "Selezionare Livello";
            StoreText.fontSize = 30;
            

        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 8) //Norwegian
        {
            StoreText.text = "Velg nivå";
            StoreText.fontSize = 40;
        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 9) //Swedish
        {
            StoreText.text = "Välj Nivå";


        }
        else if (PlayerPrefs.GetInt("SelectedLanguage") == 10) //Dutch
        {
            StoreText.text = "kiezen  Niveau";
            StoreText.fontSize = 40;


        }
        // On a first run the key is missing and reads as 0, so level 1 is stored as unlocked.
        if(PlayerPrefs.GetInt("UnlockedLevels")<=0)
         {
            PlayerPrefs.SetInt("UnlockedLevels",1);
        }
         level = PlayerPrefs.GetInt("UnlockedLevels");
        
        // The selected level starts at the highest unlocked level, before any click changes it.
        PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("UnlockedLevels"));       
        CheckLocks();
        
    }
     void CheckLocks()
    {
        // Image i stands for level i + 1. With 3 levels unlocked, indices 0 to 2 keep their
        // sprites and index 3 onward get lockimg.
        for(int i=PlayerPrefs.GetInt("UnlockedLevels"); i < levels.Length; i++)
        {
            levels[i].sprite = lockimg;
        }
    }
    /// <summary>
    /// OpenLevel checks locks by comparing the image's sprite with lockimg. For example, a click on
    /// the third image, if unlocked, stores SelectedLevel 3 and schedules NextPage.
    /// </summary>
    public void OpenLevel(GameObject name1)
    {
        for(int i = 0; i < levels.Length; i++)
        {
        if (name1==levels[i].gameObject)
        {
                if (levels[i].sprite != lockimg)
            {
                   
                    print((i+1));
                    PlayerPrefs.SetInt("SelectedLevel", i+1);
                    Invoke("NextPage", 0.01f);
                }
                
            }
        }
    }
    /// <summary>
    /// Names are matched exactly. "Home" loads the menu after 0.1 seconds, and "UnlockLevels" only
    /// prints a message.
    /// </summary>
    public void LevelFunctions(string name1)
    {
        if (name1 == "Home")
        {
            Debug.Log("Home");
            Invoke("HomePage", 0.1f);
        }
        if (name1 == "UnlockLevels")
        {
            print("Inapp purchase");
        }
    }
    void HomePage()
    {
        // With activation allowed, the scene switches as soon as loading finishes.
        AsyncObj = Application.LoadLevelAsync("Menu");
        AsyncObj.allowSceneActivation = true;
    }
    void NextPage()
    {
        print("got to next page");
        AsyncObj = Application.LoadLevelAsync("BusSelection");
        AsyncObj.allowSceneActivation = true;
    }
	public void WatchVideo(){
		print ("Watch Video");
	}
}
