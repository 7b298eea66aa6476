using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void TheChosenBusIsActivated()
	{
		// SelectedBusNo counts from 1, so 2 picks the second entry, Car2; the assertion expects
		// only buses[1] to be active.
		PlayerPrefs.SetInt("SelectedBusNo", 2);
		// This is declared outside the build callback because the objects exist only once Load
		// runs that callback.
		GameObject[] buses = null;
		Load("Level1", () =>
		{
			// All buses start inactive, so any bus that is active afterwards was switched on by
			// InstBus.
			buses = new[] { Obj("Car1", null, false), Obj("Car2", null, false), Obj("Car3", null, false) };
			Add<InstBus>("InstBus").Buses = buses;
		});
		Assert.Equal(new[] { false, true, false }, buses.Select(b => b.activeSelf));
	}

	InGameUiController Hud()
	{
		// The wiring below fills the Bus2 fields, so SelectedBusNo is set to 2 to match them.
		PlayerPrefs.SetInt("SelectedBusNo", 2);
		InGameUiController hud = null;
		Load("Level1", () =>
		{
			// The SoundController is built inside the scene; HeadLightsAndHorn expects
			// SoundController.Static to be this one.
			Sound();
			hud = Add<InGameUiController>("HUD");
			hud.GreenDrive = Obj("GreenDrive");
			hud.RedDrive = Obj("RedDrive");
			hud.GreenRev = Obj("GreenRev");
			hud.RedRev = Obj("RedRev");
			hud.RightIndicatorOn = Obj("RightOn");
			hud.RightIndicatorOff = Obj("RightOff");
			hud.LeftIndicatorOn = Obj("LeftOn");
			hud.LeftIndicatorOff = Obj("LeftOff");
			hud.LightOn = Obj("LightOn");
			hud.LightOff = Obj("LightOff");
			// Panels that the HUD shows later start inactive, so a later activeSelf of true shows
			// that something switched them on.
			hud.PauseObj = Obj("Pause", null, false);
			// The indicator objects carry a Light because the blink tests read it from
			// Light.intensity.
			hud.Bus2LeftInd = Add<Light>("Bus2Left").gameObject;
			hud.Bus2RightInd = Add<Light>("Bus2Right").gameObject;
			hud.LightObj2 = Obj("Bus2Lights", null, false);
			hud.TaskComplete = Obj("TaskComplete", null, false);
			hud.GameLoss = Obj("GameLoss", null, false);
			hud.MiniMapCircle = Obj("MiniMap");
		});
		return hud;
	}

	[Fact]
	public void DrivingControls()
	{
		PlayerPrefs.SetInt("DriveMode", 0);
		InGameUiController hud = Hud();
		Assert.Equal("SetStatus InGame", AdsManager.Instance.heard.Last());
		Assert.True(hud.GreenDrive.activeSelf);
		Assert.False(hud.GreenRev.activeSelf);
		hud.NewBtnActions("RevActiv");
		// A frame runs after each button press, so anything applied on the HUD's next Update is in
		// place before the checks.
		Host.Frame();
		Assert.True(hud.GreenRev.activeSelf);
		Assert.True(hud.RedDrive.activeSelf);
		hud.NewBtnActions("DriveActiv");
		Host.Frame();
		Assert.True(hud.GreenDrive.activeSelf);
		Assert.True(hud.RedRev.activeSelf);
		hud.NewBtnActions("Pause");
		Host.Frame();
		// Pause is expected to set timeScale to 0 and hide the minimap; Resume restores both.
		Assert.Equal(0, Time.timeScale);
		Assert.False(hud.MiniMapCircle.activeSelf);
		hud.NewBtnActions("Resume");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(hud.MiniMapCircle.activeSelf);
		// GameLoss is switched on from outside, with no HUD call, and the minimap is still
		// expected to be hidden after one frame.
		hud.GameLoss.SetActive(true);
		Host.Frame();
		Assert.False(hud.MiniMapCircle.activeSelf);
		// Retry from pause must set timeScale back to 1 and reload Level1. The reload builds a new
		// HUD, so the old reference is stale and later calls go through FindObjectOfType.
		hud.NewBtnActions("Pause");
		hud.NewBtnActions("Retry");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotSame(hud, Object.FindObjectOfType<InGameUiController>());
		Object.FindObjectOfType<InGameUiController>().NewBtnActions("Pause");
		// Home from pause must also reset timeScale before Menu loads.
		Object.FindObjectOfType<InGameUiController>().NewBtnActions("Home");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	static float[] Blink(Light light)
	{
		// Samples the light's intensity after each of four one-second steps; a light that toggles
		// every second gives, for example, {1, 0, 1, 0}.
		return Enumerable.Range(0, 4).Select(i => { Host.Run(1); return light.intensity; }).ToArray();
	}

	[Fact]
	public void IndicatorBlinksEachSecondAndOneSideStopsTheOther()
	{
		InGameUiController hud = Hud();
		Light left = hud.Bus2LeftInd.GetComponent<Light>(), right = hud.Bus2RightInd.GetComponent<Light>();
		// The On image is expected to switch at once, before any frame runs.
		hud.NewBtnActions("Lefti");
		Assert.True(hud.LeftIndicatorOn.activeSelf);
		Host.Frame();
		Assert.Equal(new float[] { 1, 0, 1, 0 }, Blink(left));
		// Pressing the other side must switch the left light off at once and swap the On images.
		hud.NewBtnActions("Righti");
		Assert.Equal(0, left.intensity);
		Assert.False(hud.LeftIndicatorOn.activeSelf);
		Assert.True(hud.RightIndicatorOn.activeSelf);
		Host.Frame();
		float[] blink = Blink(right);
		// The right side's phase depends on when it starts, so only alternation is checked:
		// whatever the first sample is, each next sample must be 1 minus the one before.
		Assert.Equal(new[] { blink[0], 1 - blink[0], blink[0], 1 - blink[0] }, blink);
		Assert.Equal(0, left.intensity);
		// A second press on the right stops that side, and three seconds later its light must
		// still be off.
		hud.NewBtnActions("Righti");
		Host.Run(3);
		Assert.Equal(0, right.intensity);
		Assert.True(hud.RightIndicatorOff.activeSelf);
		// A side stopped by the other starts again on its next press.
		hud.NewBtnActions("Lefti");
		hud.NewBtnActions("Righti");
		hud.NewBtnActions("Lefti");
		Assert.True(hud.LeftIndicatorOn.activeSelf);
		hud.NewBtnActions("Righti");
		Assert.True(hud.RightIndicatorOn.activeSelf);
	}

	[Fact]
	public void PauseFreezesTheBlink()
	{
		InGameUiController hud = Hud();
		hud.NewBtnActions("Lefti");
		Host.Run(1.5f);
		// After 1.5 s the tick counter has advanced. Three seconds of pause must leave it
		// unchanged, and one second after Resume it must be higher by exactly one.
		int ticks = hud.CountForIndi;
		hud.NewBtnActions("Pause");
		Host.Run(3);
		Assert.Equal(ticks, hud.CountForIndi);
		hud.NewBtnActions("Resume");
		Host.Run(1);
		Assert.Equal(ticks + 1, hud.CountForIndi);
	}

	[Fact]
	public void HeadLightsAndHorn()
	{
		InGameUiController hud = Hud();
		// Each Light press toggles LightOn, LightOff and LightObj2 together.
		hud.NewBtnActions("Light");
		Assert.True(hud.LightOn.activeSelf);
		Assert.False(hud.LightOff.activeSelf);
		Assert.True(hud.LightObj2.activeSelf);
		hud.NewBtnActions("Light");
		Assert.False(hud.LightOn.activeSelf);
		Assert.False(hud.LightObj2.activeSelf);
		// SoundBool 1 means sound effects are on (MenuTests silences clicks with 0), so the horn
		// must be the only one-shot recorded on ClickSource.
		PlayerPrefs.SetInt("SoundBool", 1);
		hud.Horn();
		Assert.Same(SoundController.Static.HornClick, SoundController.Static.ClickSource.oneShots.Single());
	}

	FuelCheck Fuel(float fuel)
	{
		// This builds a Level1 holding only a FuelCheck. Its Gauge child is what
		// FuelDrainsAndIsSaved switches off to stop the drain.
		FuelCheck check = null;
		Load("Level1", () =>
		{
			Sound();
			check = Add<FuelCheck>("Fuel");
			Obj("Gauge", check.gameObject);
			// fuel is set before Load wakes the component, so ALargerSavedFuelIsTaken can compare
			// it with a saved RemainingFuel.
			check.fuel = fuel;
			check.ShowFuelLeft = Add<Image>("Fill");
			check.GameLossObj = Obj("GameLoss", null, false);
			check.MiniMap = Obj("MiniMap");
		});
		return check;
	}

	[Fact]
	public void FuelDrainsAndIsSaved()
	{
		// Starting from 10, six seconds are expected to leave 9 (checked to one decimal) and a
		// fill of 0.9. The saved RemainingFuel is expected to be the whole-number part of fuel.
		FuelCheck check = Fuel(10);
		Host.Run(6);
		Assert.Equal(9, check.fuel, 1);
		Assert.Equal(0.9f, check.ShowFuelLeft.fillAmount, 2);
		Assert.Equal((int)check.fuel, PlayerPrefs.GetInt("RemainingFuel"));
		Assert.False(SoundController.Static.FuelAlertSource.isPlaying);
		// Switching off the Gauge child halts the drain, so six more seconds still leave 9.
		check.transform.GetChild(0).gameObject.SetActive(false);
		Host.Run(6);
		Assert.Equal(9, check.fuel, 1);
	}

	[Theory]
	[InlineData(20, 20)]
	[InlineData(5, 10)]
	public void ALargerSavedFuelIsTaken(int saved, float expected)
	{
		// The larger of the saved and the set fuel is kept: a saved 20 beats 10 and gives 20,
		// while a saved 5 is below 10, so 10 stays.
		PlayerPrefs.SetInt("RemainingFuel", saved);
		Assert.Equal(expected, Fuel(10).fuel, 1);
	}

	[Fact]
	public void LowFuelAlertsAndEmptyLosesOnce()
	{
		// The alert is expected to start once a second of drain has taken fuel below 5.1, and to
		// stop on the next frame after fuel is raised to 6.
		FuelCheck check = Fuel(5.1f);
		Assert.False(SoundController.Static.FuelAlertSource.isPlaying);
		Host.Run(1);
		Assert.True(SoundController.Static.FuelAlertSource.isPlaying);
		check.fuel = 6;
		Host.Frame();
		Assert.False(SoundController.Static.FuelAlertSource.isPlaying);
		// Running dry shows GameLoss and hides the minimap. The test then undoes both, and another
		// second at empty must not repeat them, so the loss fires only once.
		check.fuel = 0.1f;
		Host.Run(1);
		Assert.True(check.GameLossObj.activeSelf);
		Assert.False(check.MiniMap.activeSelf);
		check.MiniMap.SetActive(true);
		check.GameLossObj.SetActive(false);
		Host.Run(1);
		Assert.True(check.MiniMap.activeSelf);
		Assert.False(check.GameLossObj.activeSelf);
	}

	[Fact]
	public void FuelPickupRefillsAndComesBackAfter15s()
	{
		FuelCheck check = Fuel(10);
		FuelTrigger pickup = Add<FuelTrigger>("FuelPickup");
		pickup.gameObject.AddComponent<BoxCollider>();
		pickup.gameObject.AddComponent<MeshRenderer>();
		GameObject icon = Obj("Icon", pickup.gameObject);
		// A hit tagged Enemy must not refill. The Player hit adds 25 (from 10 to 35) and hides the
		// collider, the renderer and the child icon.
		pickup.gameObject.SendMessage("OnTriggerEnter", Hit("Enemy"));
		Assert.Equal(10, check.fuel, 1);
		pickup.gameObject.SendMessage("OnTriggerEnter", Hit("Player"));
		Assert.Equal(35, check.fuel, 1);
		Assert.False(pickup.GetComponent<BoxCollider>().enabled);
		Assert.False(pickup.GetComponent<MeshRenderer>().enabled);
		Assert.False(icon.activeSelf);
		// The pickup must still be hidden at 14.9 s and back by 15.1 s, which brackets a 15 s
		// delay.
		Host.Run(14.9f);
		Assert.False(icon.activeSelf);
		Host.Run(0.2f);
		Assert.True(pickup.GetComponent<BoxCollider>().enabled);
		Assert.True(pickup.GetComponent<MeshRenderer>().enabled);
		Assert.True(icon.activeSelf);
	}

	[Fact]
	public void ObstacleLosesTheGameOnlyForThePlayer()
	{
		GameLoss obstacle = Add<GameLoss>("Obstacle");
		obstacle.GameLos = Obj("GameLoss", null, false);
		// A collision with an untagged object leaves GameLos inactive; only an object tagged
		// Player shows it.
		obstacle.gameObject.SendMessage("OnCollisionEnter", new Collision(Obj("Tree")));
		Assert.False(obstacle.GameLos.activeSelf);
		GameObject bus = Obj("Car1");
		bus.tag = "Player";
		obstacle.gameObject.SendMessage("OnCollisionEnter", new Collision(bus));
		Assert.True(obstacle.GameLos.activeSelf);
	}

	[Fact]
	public void EnemyHitsCountOncePer2sAndTheSixthFails()
	{
		HealthForBus health = null;
		Load("Level1", () =>
		{
			health = Add<HealthForBus>("Car1");
			health.Health1 = Obj("Health1");
			health.Health2 = Obj("Health2");
			health.Health3 = Obj("Health3");
		});
		GameObject enemy = Obj("Enemy");
		enemy.tag = "Enemy";
		// Each round sends two collisions at the same instant, then waits 2.1 s in all. The count
		// must rise by one per round, so the second collision is ignored. LevelFailCond must
		// become 2 only on the sixth hit.
		for (int hit = 1; hit <= 6; hit++)
		{
			health.gameObject.SendMessage("OnCollisionEnter", new Collision(enemy));
			health.gameObject.SendMessage("OnCollisionEnter", new Collision(enemy));
			Host.Run(1.9f);
			Assert.Equal(hit, health.CountForHealth);
			Assert.Equal(hit == 6 ? 2 : 0, PlayerPrefs.GetInt("LevelFailCond"));
			Host.Run(0.2f);
		}
	}

	[Fact]
	public void WalkerPatrolsStopsWhenHitAndAnimates()
	{
		Patrol walker = null;
		Load("Level1", () =>
		{
			walker = Add<Patrol>("Walker");
			walker.gameObject.AddComponent<Animator>();
			walker.Pos1 = Obj("Pos1").transform;
			// Pos1 is at the origin and Pos2 is 10 units along x. At Speed 5, one second is
			// expected to put the walker at x 5, to whole units, heading for Pos2, and by 1.8 s
			// its Target must have switched to Pos1.
			walker.Pos2 = Obj("Pos2", null, true, 10).transform;
			walker.Speed = 5;
			walker.splDelay = 2;
		});
		Host.Run(1);
		Assert.Equal(2, walker.GetComponent<Animator>().GetInteger("CurAnim"));
		Assert.True(walker.GetComponent<Animator>().GetBool("Transit"));
		Assert.Equal(walker.Pos2.position, walker.Target);
		Assert.Equal(5, walker.transform.position.x, 0);
		Host.Run(0.8f);
		Assert.Equal(walker.Pos1.position, walker.Target);
		GameObject bus = Obj("Car1");
		bus.tag = "Player";
		// A Player collision stops the walker. It must stay put through 4.9 s and be moving again
		// by 5.2 s.
		walker.gameObject.SendMessage("OnCollisionEnter", new Collision(bus));
		Vector3 stopped = walker.transform.position;
		Host.Run(4.9f);
		Assert.Equal(stopped, walker.transform.position);
		Host.Run(0.3f);
		Assert.NotEqual(stopped, walker.transform.position);
	}

	LevelComplete Panel()
	{
		// The panel starts inactive, so the payout checked later happens when the test activates
		// it.
		GameObject panel = Obj("LevelComplete", null, false);
		LevelComplete complete = panel.AddComponent<LevelComplete>();
		complete.RemainingFuelText = panel.AddComponent<Text>();
		complete.RideCashText = Add<Text>("RideCash", panel);
		complete.TipcashText = Add<Text>("Tip", panel);
		complete.TotalCoins = Add<Text>("Total", panel);
		complete.JobDoneText = Add<Text>("JobDone", panel);
		return complete;
	}

	[Fact]
	public void LevelCompletePaysRideCashAndTipOnce()
	{
		PlayerPrefs.SetInt("TotalCoins", 1000);
		LevelComplete complete = null;
		Load("Level1", () =>
		{
			Sound();
			// The fuel is 12.9 so that the panel is expected to show only whole litres, "12 L".
			Fuel(12.9f);
			complete = Panel();
		});
		// Cash and tip are picked at random from these arrays, so the arrays are copied first and
		// the test checks membership instead of exact values.
		int[] cashes = complete.RideCash.ToArray(), tips = complete.RideTip.ToArray();
		complete.gameObject.SetActive(true);
		int cash = int.Parse(complete.RideCashText.text), tip = int.Parse(complete.TipcashText.text);
		Assert.Contains(cash, cashes);
		Assert.Contains(tip, tips);
		// Starting from 1000, TotalCoins must become 1000 + cash + tip, and the Total text must
		// show the same sum.
		Assert.Equal(1000 + cash + tip, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal((1000 + cash + tip).ToString(), complete.TotalCoins.text);
		Assert.Equal("12 L", complete.RemainingFuelText.text);
		Assert.Contains(complete.JobDoneText.text, new[] { "Pick Up Next Passenger", "Go to Next Point", "Job Completed Go to Next Point", "Pick Up More Passengers" });
		// timeScale is forced to 0 to show that Next sets it back to 1.
		Time.timeScale = 0;
		complete.LevelCompFun("Next");
		Assert.Equal(1, Time.timeScale);
		Assert.False(complete.gameObject.activeSelf);
		// The ads status is expected after a delay of about 2 s: nothing at 1.9 s, and one message
		// by 2.1 s.
		Host.Run(1.9f);
		Assert.Empty(AdsManager.Instance.heard);
		Host.Run(0.2f);
		Assert.Equal("SetStatus InGame", AdsManager.Instance.heard.Single());
		// Showing the panel again must not pay a second time, so TotalCoins stays unchanged.
		complete.gameObject.SetActive(true);
		Assert.Equal(1000 + cash + tip, PlayerPrefs.GetInt("TotalCoins"));
		complete.UE();
		Assert.Equal(new[] { 5 }, Purchaser.Instance.asked);
		complete.LevelCompFun("Home");
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockEverythingPopup()
	{
		UEPopUp popup = Add<UEPopUp>("UEPopUp");
		popup.UE();
		Assert.Equal(new[] { 5 }, Purchaser.Instance.asked);
		// Closing hides the popup's own object.
		popup.UEClose();
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void LevelHelpers()
	{
		FirstPopUp first = null;
		TimePopup time = null;
		IntroManager intro = null;
		Newcamera camera = null;
		Load("Level1", () =>
		{
			first = Add<FirstPopUp>("FirstPopUp");
			time = Add<TimePopup>("TimePopup");
			Add<Temp>("Temp");
			intro = Add<IntroManager>("Intro");
			intro.SceneObj = new[] { Obj("IntroDriver"), Obj("IntroBus") };
			camera = Add<Newcamera>("Camera");
			camera.target = Obj("Car1", null, true, 3, 10).transform;
		});
		// Loading the scene is expected to set TaskPref, TimePopup and DriveMode to 1 and to hide
		// both intro objects.
		Assert.Equal(1, PlayerPrefs.GetInt("TaskPref"));
		Assert.Equal(1, PlayerPrefs.GetInt("TimePopup"));
		Assert.Equal(1, PlayerPrefs.GetInt("DriveMode"));
		Assert.All(intro.SceneObj, o => Assert.False(o.activeSelf));
		// Entries tagged Enemy change nothing, while entries tagged Player move TaskPref and
		// TimePopup to 2.
		first.gameObject.SendMessage("OnTriggerEnter", Hit("Enemy"));
		time.gameObject.SendMessage("OnTriggerEnter", Hit("Enemy"));
		Assert.Equal(1, PlayerPrefs.GetInt("TaskPref"));
		first.gameObject.SendMessage("OnTriggerEnter", Hit("Player"));
		time.gameObject.SendMessage("OnTriggerEnter", Hit("Player"));
		Assert.Equal(2, PlayerPrefs.GetInt("TaskPref"));
		Assert.Equal(2, PlayerPrefs.GetInt("TimePopup"));
		// With the target at (5, 2, 20), one frame is expected to place the camera at (5, 0.5,
		// 14): the same x, a height of 0.5 and a z that is 6 less than the target's. The camera
		// must also look at the target.
		camera.target.position = new Vector3(5, 2, 20);
		Host.Frame();
		Assert.Equal(new Vector3(5, 0.5f, 14), camera.transform.position);
		Assert.Equal(Quaternion.LookRotation(camera.target.position - camera.transform.position), camera.transform.rotation);
	}
}
