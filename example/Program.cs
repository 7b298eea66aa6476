/*
 * Plays one scripted round of Level1 from the console. Main registers BuildLevel1 and queues the
 * load, and the builder runs only on the first frame of Host.Run, which fills the static fields
 * that Main reads afterwards. The round goes in steps, and each waits on a state the game's
 * scripts reach: the bus enters the stop, Child1's "sit" flag turns on, Child1 meets the in-bus
 * trigger, and the bus drives to the drop point, where it stays until the LevelComplete panel
 * turns active. The coins are read before and after the round, so the last lines show what the
 * round paid and where Child1 was set down.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: does the host's part for one round of Level1. It creates the objects the scene would
/// hold, delivers the trigger messages as the physics would, moves the bus by its transform and
/// runs frames; the game's scripts do the rest.
/// </summary>
public static class Program
{
	/// <summary>
	/// BuildLevel1 sets these, and Main reads them; they stay null until the load frame inside
	/// Host.Run has run the builder.
	/// </summary>
	static GameObject car, stop, child1, dropPoint;
	static Collider busCollider, frontCheck, inBus;

	public static int Main()
	{
		Host.RegisterScene("Level1", BuildLevel1);
		// The prefs live in a file that outlasts the process, so coinsBefore can be nonzero from
		// earlier runs; it is read before the load so that the final line shows only this round's
		// change.
		PlayerPrefs.SetInt("SelectedBusNo", 1);
		int coinsBefore = PlayerPrefs.GetInt("TotalCoins");
		Application.LoadLevel("Level1");
		// 1.5 s at 60 frames per second is Math.Round(90) = 90 frames. The first frame builds the
		// scene, then sends Awake and Start, and the rest let the scripts settle.
		Host.Run(1.5f);

		Console.WriteLine("-- The bus enters the stop");
		// No physics runs here, so the bus's BoxCollider is handed over by hand; a message sent to
		// an inactive object is dropped.
		stop.SendMessage("OnTriggerEnter", busCollider);
		RunUntil(() => child1.GetComponent<Animator>().GetBool("sit"));
		Console.WriteLine("-- Child1 sits in the bus and meets its trigger");
		child1.SendMessage("OnTriggerEnter", inBus);
		Host.Run(1);

		Console.WriteLine("-- The bus drives to the drop point and stays there");
		Vector3 start = car.transform.position;
		// 180 frames is 3 s. Because i / 180f reaches exactly 1 at i = 180, the bus ends on the
		// drop point; at i = 90 it is halfway, at (20, 0, -10).
		for (int i = 1; i <= 180; i++)
		{
			car.transform.position = Vector3.Lerp(start, dropPoint.transform.position, i / 180f);
			Host.Frame();
		}
		// OnTriggerStay goes out before every frame while the front check overlaps the drop point,
		// the way physics repeats it, until the panel the DropCheck holds is activated.
		RunUntil(() => dropPoint.GetComponent<DropCheck>().TaskCompObj.activeSelf, () => dropPoint.SendMessage("OnTriggerStay", frontCheck));

		Console.WriteLine("Coins before: " + coinsBefore + ", after: " + PlayerPrefs.GetInt("TotalCoins"));
		Console.WriteLine("Child1 stands at " + child1.transform.position + ", the bus's DropPos at " + car.GetComponent<RCCCarControllerV2>().DropPos.position);
		return 0;
	}

	/// <summary>
	/// done is tested before each frame, so a condition already true runs no frame. The count
	/// allows frames 0 to 1800, which is 1801 frames or about 30 s, and then throws.
	/// </summary>
	static void RunUntil(Func<bool> done, Action eachFrame = null)
	{
		for (int frame = 0; !done(); frame++)
		{
			if (frame > 60 * 30)
			{
				throw new TimeoutException("the round did not go on");
			}
			eachFrame?.Invoke();
			Host.Frame();
		}
	}

	static GameObject Make(string name, Vector3 position, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		// Set after parenting and before any component is added, so an object built inactive gets
		// no Awake until something activates it.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Runs inside the host's load while building is counted. Awake is therefore held for every
	/// component until this method returns, which is why fields can be wired after AddComponent and
	/// before any script reads them.
	/// </summary>
	static void BuildLevel1()
	{
		SoundController sound = Make("SoundController", new Vector3()).AddComponent<SoundController>();
		sound.MusicSource = sound.gameObject.AddComponent<AudioSource>();
		// Clicks and music share one AudioSource.
		sound.ClickSource = sound.MusicSource;
		sound.FuelAlertSource = Make("FuelAlert", new Vector3(), sound.gameObject).AddComponent<AudioSource>();
		Make("RCCCamera", new Vector3()).AddComponent<RCCCamManager>();
		GameObject controls = Make("Controls", new Vector3());
		GameObject miniMap = Make("MiniMapCircle", new Vector3());
		GameObject gameLoss = Make("GameLoss", new Vector3(), null, false);

		GameObject buses = Make("Buses", new Vector3());
		buses.tag = "Player";
		car = Make("Car1", new Vector3(0, 0, -20), buses);
		// Both Buses and Car1 carry "Player". The stub's tag search returns the most recently
		// created active match, which is Car1.
		car.tag = "Player";
		car.AddComponent<RCCCarCameraConfig>();
		// DropPos is a child 2 units to the bus's left: (-2, 0, -20) beside the bus at (0, 0,
		// -20).
		car.AddComponent<RCCCarControllerV2>().DropPos = Make("DropPos", new Vector3(-2, 0, -20), car).transform;
		busCollider = car.AddComponent<BoxCollider>();
		GameObject door = Make("Door1", new Vector3(-1, 0, -19), car);
		door.AddComponent<Animator>().enabled = false;
		GameObject front = Make("FrontCheck", new Vector3(0, 0, -17), car);
		front.tag = "FrontCheck";
		frontCheck = front.AddComponent<BoxCollider>();
		Make("bustrigger", new Vector3(-1, 0, -19), car);
		Make("Child11", new Vector3(0, 0.5f, -20), car);
		Make("Child12", new Vector3(0, 0.5f, -21), car);
		GameObject inBusTrigger = Make("InBusTrigger", new Vector3(0, 0.5f, -21), car);
		inBusTrigger.tag = "PassengerDisable";
		inBus = inBusTrigger.AddComponent<BoxCollider>();

		GameObject fuel = Make("Fuel", new Vector3());
		Make("Gauge", new Vector3(), fuel);
		FuelCheck fuelCheck = fuel.AddComponent<FuelCheck>();
		fuelCheck.ShowFuelLeft = fuel.AddComponent<UnityEngine.UI.Image>();
		fuelCheck.GameLossObj = gameLoss;
		fuelCheck.MiniMap = miniMap;

		GameObject busStop = Make("BusStop", new Vector3(-5, 0, -20));
		GameObject marker = Make("StopMarker", new Vector3(-5, 2, -20));
		GameObject stopCollider = Make("StopCollider", new Vector3(-5, 0, -20));
		Make("stop1", new Vector3(-3, 0, -20));
		child1 = Make("Child1", new Vector3(-8, 0, -20), busStop);
		// Child2 starts inactive, so its components get no Awake until it is activated.
		GameObject child2 = Make("Child2", new Vector3(-8, 0, -22), busStop, false);
		ChildrenManager manager = busStop.AddComponent<ChildrenManager>();
		manager.children = new[] { child1, child2 };
		stop = Make("PickupTrigger", new Vector3(-5, 0, -20), busStop);
		stop.AddComponent<BoxCollider>();
		stop.AddComponent<bl_MiniMapItem>();
		PickupTrigger pickup = stop.AddComponent<PickupTrigger>();
		pickup.BusStopobj = marker;
		pickup.ColliderOBj = stopCollider;
		pickup.ButtonsObj = controls;
		pickup.CarDoor1 = door;
		// Both children get the same Animator, walker and passenger wiring, pointing at the one
		// stop collider, controls and door.
		foreach (GameObject child in new[] { child1, child2 })
		{
			child.AddComponent<Animator>();
			ChildrenTest walker = child.AddComponent<ChildrenTest>();
			walker.ColliderObj = stopCollider;
			walker.ButtonsObj = controls;
			walker.CarDoor1 = door;
			PassengerDisable passenger = child.AddComponent<PassengerDisable>();
			passenger.ColliderObj = stopCollider;
			passenger.ButtonsObj = controls;
		}

		// Built inactive. DropCheck's TaskCompObj is this panel, so its activation is what ends
		// the wait in Main.
		GameObject panel = Make("LevelComplete", new Vector3(), null, false);
		LevelComplete levelComplete = panel.AddComponent<LevelComplete>();
		levelComplete.RemainingFuelText = panel.AddComponent<UnityEngine.UI.Text>();
		levelComplete.RideCashText = Make("RideCash", new Vector3(), panel).AddComponent<UnityEngine.UI.Text>();
		levelComplete.TipcashText = Make("Tip", new Vector3(), panel).AddComponent<UnityEngine.UI.Text>();
		levelComplete.TotalCoins = Make("TotalCoins", new Vector3(), panel).AddComponent<UnityEngine.UI.Text>();
		levelComplete.JobDoneText = Make("JobDone", new Vector3(), panel).AddComponent<UnityEngine.UI.Text>();

		// The drop point, its touched object, its collider and its marker (2 units up) all sit at
		// (40, 0, 0), which is where the drive in Main ends.
		dropPoint = Make("DropPoint1", new Vector3(40, 0, 0));
		dropPoint.AddComponent<bl_MiniMapItem>();
		DropCheck drop = dropPoint.AddComponent<DropCheck>();
		drop.Buttons = controls;
		drop.TouchedObj = Make("DropTouched", new Vector3(40, 0, 0));
		drop.TouchedObj.AddComponent<BoxCollider>();
		drop.ColliderObj = Make("DropCollider", new Vector3(40, 0, 0));
		drop.BusStop = Make("DropMarker", new Vector3(40, 2, 0));
		drop.Child1 = child1.transform;
		drop.Child2 = child2.transform;
		drop.TaskCompObj = panel;
		drop.UEPopUp = Make("UEPopUp", new Vector3(), null, false);
	}
}
