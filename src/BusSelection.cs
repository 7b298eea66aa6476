/*
 * Runs the bus-selection screen. One bus model is shown at a time, chosen by the 1-based static
 * bus index, and ownership comes from PlayerPrefs keys "Bus1", "Bus2" and so on, where 1 means
 * owned. Start marks the first bus owned, loads the coin total and refreshes the view. UI buttons
 * go through BusFunctions, which defers navigation with Invoke. Buy spends coins and saves
 * ownership, and CheckLocks toggles the lock and buy images that NextPage checks before allowing
 * play.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusSelection : MonoBehaviour {

	public Image unlockallbuses;
	/// <summary>
	/// Static, so the chosen index survives scene loads and coming back here reopens the last
	/// viewed bus; it must stay within 1..buses.Length because it indexes buses and busprices minus
	/// one.
	/// </summary>
	public static int bus=1;
	public  Image buyimg;
	public  Text pricetext;
	public GameObject[] buses;
	public int[] busprices;
	public Text totcoinstext;
	public int tcoins;
	public GUITexture lockimg;
	public AsyncOperation AsyncObj;
	public GameObject NextBtn;
	public GameObject PrevBtn;
	public GameObject SelectBtn;
	void Start()
	{
		// Init must run first so "Bus1" is stored before CheckBusNo and CheckLocks read it.
		Init ();

		tcoins = PlayerPrefs.GetInt ("TotalCoins");

		CheckBusNo ();
		CheckColorsLocks ();
	}
	void Init()
	{
		PlayerPrefs.SetInt ("Bus1",1);
		NextBtn.SetActive (true);
		PrevBtn.SetActive (true);
	}
	void Update()
	{
		// Ownership is re-read every frame, so the label turns to "Available" on the frame after a
		// purchase saves the key.
		if (PlayerPrefs.GetInt ("Bus" + bus) == 1) {
			pricetext.text = "Available";
		} else {
			pricetext.text = busprices [bus - 1].ToString ();
		}
	}

	void CheckColorsLocks()
	{
	}
	#region CheckBusNo
	void CheckBusNo()
	{
        
		for (int i=0; i<buses.Length; i++) {
			buses[i].gameObject.SetActive(false);
		}
		buses [bus - 1].gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("Bus" + bus) == 1) {
			pricetext.text = "Available";
		} else {
			pricetext.text = busprices [bus - 1].ToString ();
		}
		totcoinstext.text=tcoins.ToString();
		CheckLocks ();
	}
    #endregion

    #region Functions
    /// <summary>
    /// Invoke finds methods by their string name, so renaming Left, Right, Store or NextPage breaks
    /// these buttons without a compile error.
    /// </summary>
    public void BusFunctions(string name1)
    {
        if (name1 == "Play")
        {
            Invoke("NextPage", 0.0001f);
        }
        if (name1 == "Left")
        {
            Invoke("Left", 0.0001f);
        }
        if (name1 == "Right")
        {
            Invoke("Right", 0.0001f);
        }
        if (name1 == "Store")
        {
            Invoke("Store", 0.0001f);
        }
		if (name1=="UnlockAllBuses")
		{
			Purchaser.Instance.BuyProductID (5);
			print ("unlockallbuses");
		}
    }
    #endregion

    #region Buy
    public void Buy()
    {
        SoundController.Static.NextClickSound();
        string s = "Bus" + bus.ToString();
        // Both checks read the same tcoins, so exactly one branch runs; for example, price 500
        // with 1200 coins leaves 700 coins saved and this bus's key set to 1.
        if (busprices[bus-1] > tcoins)
        {
            Invoke("Store", 0.0001f);
        }

        if (busprices[bus-1] <= tcoins)
        {
            tcoins -= busprices[bus-1];
            PlayerPrefs.SetInt("TotalCoins", tcoins);
            PlayerPrefs.SetInt(s, 1);
            lockimg.gameObject.SetActive(false);
            totcoinstext.text = tcoins.ToString();
            CheckLocks();
        }
    }

    #endregion

    #region Left/Right
    void Left()
    {
        SoundController.Static.NextClickSound();

        if (bus > 1)
        {
            bus--;
        }

        CheckBusNo();
        if (bus == 1)
        {
            NextBtn.SetActive(true);
            PrevBtn.SetActive(false);
        }
        else
        {
            NextBtn.SetActive(true);
            PrevBtn.SetActive(true);
        }

    }
    void Right()
    {
        SoundController.Static.NextClickSound();

        if (bus < buses.Length)
        {
            bus++;
        }

        CheckBusNo();
        if (bus == buses.Length)
        {
            NextBtn.SetActive(false);
            PrevBtn.SetActive(true);
        }
        else
        {
            NextBtn.SetActive(true);
            PrevBtn.SetActive(true);
        }
    }
    #endregion

    #region NextPage/Store
    void NextPage()
    {
        SoundController.Static.SelectClickSound();

        // The lock image is hidden only for owned buses, so an unowned bus cannot start play.
        if (!lockimg.gameObject.activeInHierarchy)
        {
            PlayerPrefs.SetInt("SelectedBusNo", bus);
            AsyncObj = Application.LoadLevelAsync("Loading");
            AsyncObj.allowSceneActivation = true;
			print ("play");
        }
    }
    void Store()
    {
        Application.LoadLevel("Store");
        SoundController.Static.NextClickSound();
    }
    #endregion

    #region CheckLocks
    void  CheckLocks()
    {
        string s = "Bus" + bus.ToString();
        // A missing key reads as 0 and counts as locked; values above 1 match neither test and
        // leave both images as they were.
        if(PlayerPrefs.GetInt(s)<=0)
        {
            lockimg.gameObject.SetActive(true);
            buyimg.gameObject.SetActive(true);
        }
        if(PlayerPrefs.GetInt(s)==1)
        {
            lockimg.gameObject.SetActive(false);
            buyimg.gameObject.SetActive(false);
        }
    }
    #endregion


	#region
	public void WatchVideo()
	{
		SoundController.Static.NextClickSound();

		AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);

		Debug.Log ("Watch Video");
	}	
	#endregion

	public void Back()
	{
		SoundController.Static.BackClickSound();

		Application.LoadLevel("Menu");
	}
}
