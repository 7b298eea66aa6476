/*
 * Step-by-step driving tutorial in which each OkBtnN, wired to a panel's OK button, hides the
 * current panel and shows the next one. The steps run from the welcome message through the control
 * panels to the pickup and drop indicators. They assume calls in order from OkBtn1 to OkBtn12; an
 * out-of-order call can leave two panels visible. OkBtn12 saves TutorialDone as 1 and loads the
 * Loading scene.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public GameObject Welcomemessage;

	public GameObject Accelerator;

	public GameObject Break;

	public GameObject Drive;

	public GameObject Reverse;

	public GameObject Camera;

	public GameObject Horn;

	public GameObject Fuel;

	public GameObject Speed;

	public GameObject LeftRight;

	public GameObject PickupDropMessage;

	public GameObject PickDropIndicators;

	public GameObject HudImage;

	private void Start()
	{
		PlayerPrefs.SetInt("DriveMode", 1);
		Welcomemessage.SetActive(true);
		AdsManager.Instance.SetStatus(ReachedPage.InGame, 0);
	}

	public void OkBtn1()
	{
		// HudImage stays visible from this step until OkBtn10 hides it.
		HudImage.SetActive(true);
		Welcomemessage.SetActive(false);
		Accelerator.SetActive(true);
	}

	public void OkBtn2()
	{
		Accelerator.SetActive(false);
		Break.SetActive(true);
	}

	public void OkBtn3()
	{
		Break.SetActive(false);
		Drive.SetActive(true);
	}

	public void OkBtn4()
	{
		Drive.SetActive(false);
		Reverse.SetActive(true);
	}

	public void OkBtn5()
	{
		Reverse.SetActive(false);
		Camera.SetActive(true);
	}

	public void OkBtn6()
	{
		Camera.SetActive(false);
		Horn.SetActive(true);
	}

	public void OkBtn7()
	{
		Horn.SetActive(false);
		Fuel.SetActive(true);
	}

	public void OkBtn8()
	{
		Fuel.SetActive(false);
		Speed.SetActive(true);
	}

	public void OkBtn9()
	{
		Speed.SetActive(false);
		LeftRight.SetActive(true);
	}

	public void OkBtn10()
	{
		LeftRight.SetActive(false);
		PickupDropMessage.SetActive(true);
		HudImage.SetActive(false);
	}

	public void OkBtn11()
	{
		// Reports the LevelComplete page to AdsManager after a 0.1 second delay.
		AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, 0.1f, 0);
		PickupDropMessage.SetActive(false);
		PickDropIndicators.SetActive(true);
	}

	public void OkBtn12()
	{
		PlayerPrefs.SetInt("TutorialDone", 1);
		Application.LoadLevel("Loading");
	}
}
