/*
 * Chooses which scene to load next and loads it in the background, with scene activation held
 * back. A coroutine steps through the morph sprites, showing a percentage and a fill bar as it
 * goes. It lets the scene activate once the fill reaches 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public static string levelname;
    public AsyncOperation AsynObj;
    public Image loading;
    public Text per;
    public Image morph;
    public Sprite[] morphimg;
    float fill;

    public GameObject StoreHeaderForLang;
    public Text LoadingText;
    public Text PleaseWait;

    // Use this for initialization
    void Start () {
        // The flag set by Menu is reset here, so later visits fall back to the tutorial check.
        if (Menu.isComingfromMenu)
        {
            levelname = "BusSelection";
            Menu.isComingfromMenu = false;
        }
        else if (PlayerPrefs.GetInt("TutorialDone") == 1)
        {
           
            levelname = "Level1";
        }
        else if (PlayerPrefs.GetInt("TutorialDone") == 0)
        {
          
             levelname = "Tutorial";
        }
        AsynObj = Application.LoadLevelAsync(levelname);
        // The scene stays loaded but hidden until ChangeSprites allows activation.
        AsynObj.allowSceneActivation = false;
        Invoke("LoadLevel", 10);
        StartCoroutine("ChangeSprites");
    }

    void LoadLevel()
    {
    }

    IEnumerator ChangeSprites()
    {
        for (int i = 0; i < morphimg.Length; i++)
        {
            yield return new WaitForSeconds(0.025f);
            morph.sprite = morphimg[i];
            // The percentage uses integer division and fill grows by 0.005 per sprite. For
            // example, i = 100 shows "50%" with fill 0.5.
            per.text = (i / 2).ToString() + "%";
            fill = (i * 0.005f);
            loading.fillAmount = fill;

            if (fill>=1)
            {
                AsynObj.allowSceneActivation = true;
            }
           

        }
    }
	
}
