/*
 * Drains fuel while this object's first child is active, shows it as a fraction of the starting
 * amount, saves its truncated value to PlayerPrefs, sounds a low-fuel alert at five or less, and
 * shows the loss screen once at zero; other scripts refill it through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelCheck : MonoBehaviour
{
    public Image ShowFuelLeft;
    public GameObject GameLossObj;
    public static FuelCheck Instance;
    public GameObject MiniMap;

    public float fuel = 10;
    float FirsttimeFuel;

    public bool isoutofFuel;

    void Start()
    {
        Instance = this;
        FirsttimeFuel = fuel;
        // A saved value replaces the start only if not lower: start 10 with saved 7 keeps 10.
        if (fuel<=PlayerPrefs.GetInt("RemainingFuel"))
        {
            fuel = PlayerPrefs.GetInt("RemainingFuel");
        }

        isoutofFuel = false;
    }

    void Update()
    {
        if (transform.GetChild(0).gameObject.activeInHierarchy)
        {            
           
                // One unit per six seconds, so 10 fuel lasts a minute.
                fuel -= Time.deltaTime/6;
                ShowFuelLeft.fillAmount = fuel/FirsttimeFuel;
                PlayerPrefs.SetInt("RemainingFuel",(int)fuel);
            if(fuel<=5)
            {
                SoundController.Static.FuelAlertSoundOn();
            }
            else
            {
                SoundController.Static.FuelAlertSoundOff();

            }
            if (fuel<=0 && !isoutofFuel)
            {
                GameLossObj.SetActive(true);
                MiniMap.SetActive(false);
                SoundController.Static.FuelAlertSoundOff();
                isoutofFuel = true;
            }
        }
        
    }
}
