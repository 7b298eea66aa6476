/*
 * Fills the level-complete panel once on wake. It picks a random ride fare, tip and status
 * message, shows them with the remaining fuel, and adds fare plus tip to the saved TotalCoins
 * preference. The button handlers then resume play, return to the menu or start a purchase, each
 * with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {

	public  Text RemainingFuelText;
	public  Text RideCashText;
	public  Text TipcashText;
	public  Text TotalCoins;
	public  Text JobDoneText;
	private int cashrandomnum;
	private int tiprandomnumber;
	private int jobrandomnum;
	/// <summary>
	/// Public arrays take their Inspector values over these initializers.
	/// </summary>
	public int[] RideCash=new int[]{100,200,500,1000,1500,2000,3000,2500,700};
	public int[] RideTip=new int[]{30,50,70,90,120,150,170};
	private string[] jobdone=new string[]{"Pick Up Next Passenger","Go to Next Point","Job Completed Go to Next Point","Pick Up More Passengers"};

	// Use this for initialization
	void Awake () {
		// Integer Random.Range excludes its maximum: any cash and tip entry may come, message 0
		// to 3.
		cashrandomnum = Random.Range (0, RideCash.Length);
		tiprandomnumber = Random.Range (0, RideTip.Length);
		jobrandomnum=Random.Range (0,jobdone.Length);
		JobDoneText.text = jobdone[jobrandomnum];
	
		// The cast truncates, so 12.9 litres show as "12 L".
		RemainingFuelText.text=((int)FuelCheck.Instance.fuel).ToString()+" L";
		RideCashText.text = RideCash[cashrandomnum].ToString ();
		TipcashText.text = RideTip [tiprandomnumber].ToString ();
		// With 500 stored, fare index 3 (1000) and tip index 0 (30), the saved total becomes 1530.
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+RideCash[cashrandomnum]+RideTip[tiprandomnumber]);
		Debug.Log (PlayerPrefs.GetInt("TotalCoins"));
		TotalCoins.text =PlayerPrefs.GetInt("TotalCoins").ToString();
		// The amounts already paid out are zeroed in this component's arrays.
		RideCash [cashrandomnum] = 0;
		RideTip [tiprandomnumber] = 0;
}
	public void LevelCompFun(string name)
	{
		// Matches exact, case-sensitive strings; any other value does nothing.
		if(name=="Next")
		{  
			Time.timeScale=1f;
			gameObject.SetActive(false);
			SoundController.Static.NextClickSound();
			// Invoke counts scaled time, so timeScale is set to 1 first; at 0 the call would never
			// fire.
			Invoke("MakeIngame",2f);
		}
		
		if(name=="Home")
		{ 
			
			Application.LoadLevel("Menu");
			SoundController.Static.NextClickSound();
	
		}

	}
	void MakeIngame()
	{
		AdsManager.Instance.SetStatus (ReachedPage.InGame, 0);
	}

	public void FShare()
	{
		Debug.Log ("FShare");
		SoundController.Static.NextClickSound();
	}
	
	public void Share()
	{
		Debug.Log ("Share");
		SoundController.Static.NextClickSound();
	}
	
	public void UE()
	{
		Debug.Log ("UE");
		// Passes product id 5 to Purchaser.
		Purchaser.Instance.BuyProductID (5);
		SoundController.Static.NextClickSound();
	}
	
	public void WatchVideo()
	{
		Debug.Log ("Watch Video");
		SoundController.Static.NextClickSound();
	}
	public void TwoXCoins()
	{
		Debug.Log ("2X Coins");
		SoundController.Static.NextClickSound();
	}



}
