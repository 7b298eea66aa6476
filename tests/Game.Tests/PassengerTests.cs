using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PassengerTests : GameTest
{
	/// <summary>
	/// Level and FirstTimePickup set these fields, and every new load overwrites them.
	/// </summary>
	GameObject car, stop, child1, child2, controls, marker, stopCollider, dropPoint, panel, popup;
	Animator[] doors;
	RCCCamManager cameraRig;
	Collider busCollider;

	/// <summary>Level1 as the scene holds it: the bus, a stop with Child1 (Child2 hidden), a drop point.</summary>
	void Level(int bus)
	{
		// The bus number picks which of the 20 doors the pickup opens, as
		// PickupOpensTheSelectedBussDoor checks.
		PlayerPrefs.SetInt("SelectedBusNo", bus);
		Load("Level1", () =>
		{
			Sound();
			cameraRig = Add<RCCCamManager>("RCCCamera");
			controls = Obj("Controls");
			GameObject buses = Obj("Buses");
			buses.tag = "Player";
			// The Buses root and the car are both tagged Player, as Hit builds its root and child,
			// so the bus collider counts as a Player contact.
			car = Obj("Car" + bus, buses, true, 0, -20);
			car.tag = "Player";
			car.AddComponent<RCCCarCameraConfig>();
			car.AddComponent<RCCCarControllerV2>().DropPos = Obj("DropPos", car, true, -2, -20).transform;
			busCollider = car.AddComponent<BoxCollider>();
			// There are twenty door animators, one per bus number. All start disabled, so the one
			// that is enabled afterwards shows which door was used.
			doors = Enumerable.Range(1, 20).Select(i => Add<Animator>("Door" + i, car)).ToArray();
			foreach (Animator door in doors)
			{
				door.enabled = false;
			}
			// These are the named points a passenger walks through. GettingOffWalksBackOutOfTheBus
			// expects the way out to run Child12, Child11, bustrigger, stop1, Child1d1, Child1d2.
			// Child11 and Child12 are children of the car, so a passenger parented to them moves
			// with it.
			Obj("bustrigger", car, true, -1, -19);
			Obj("Child11", car, true, 0, -20);
			Obj("Child12", car, true, 0, -21);
			Obj("Child1d1", null, true, -6, -25);
			Obj("Child1d2", null, true, -6, -30);
			Obj("stop1", null, true, -3, -20);
			GameObject busStop = Obj("BusStop", null, true, -5, -20);
			marker = Obj("StopMarker");
			stopCollider = Obj("StopCollider");
			child1 = Obj("Child1", busStop, true, -8, -20);
			child2 = Obj("Child2", busStop, false, -8, -22);
			busStop.AddComponent<ChildrenManager>().children = new[] { child1, child2 };
			stop = Obj("PickupTrigger", busStop);
			stop.AddComponent<BoxCollider>();
			stop.AddComponent<bl_MiniMapItem>();
			PickupTrigger pickup = stop.AddComponent<PickupTrigger>();
			pickup.BusStopobj = marker;
			pickup.ColliderOBj = stopCollider;
			pickup.ButtonsObj = controls;
			foreach (GameObject child in new[] { child1, child2 })
			{
				child.AddComponent<Animator>();
				ChildrenTest walker = child.AddComponent<ChildrenTest>();
				walker.ColliderObj = stopCollider;
				walker.ButtonsObj = controls;
				for (int i = 1; i <= 20; i++)
				{
					// Reflection fills CarDoor1 to CarDoor20, putting door i into CarDoor i on
					// both the pickup and the walker.
					typeof(PickupTrigger).GetField("CarDoor" + i).SetValue(pickup, doors[i - 1].gameObject);
					typeof(ChildrenTest).GetField("CarDoor" + i).SetValue(walker, doors[i - 1].gameObject);
				}
			}

			FuelCheck fuel = Add<FuelCheck>("Fuel");
			Obj("Gauge", fuel.gameObject);
			fuel.ShowFuelLeft = fuel.gameObject.AddComponent<Image>();
			panel = Obj("LevelComplete", null, false);
			LevelComplete complete = panel.AddComponent<LevelComplete>();
			// One Text serves all five panel fields because these tests read only whether the
			// panel is active.
			complete.RemainingFuelText = complete.RideCashText = complete.TipcashText = complete.TotalCoins = complete.JobDoneText = panel.AddComponent<Text>();
			dropPoint = Obj("DropPoint1", null, true, 40, 0);
			dropPoint.AddComponent<bl_MiniMapItem>();
			DropCheck drop = dropPoint.AddComponent<DropCheck>();
			drop.Buttons = controls;
			drop.TouchedObj = Obj("DropTouched");
			drop.TouchedObj.AddComponent<BoxCollider>();
			drop.ColliderObj = Obj("DropCollider");
			drop.BusStop = Obj("DropMarker");
			drop.Child1 = child1.transform;
			drop.Child2 = child2.transform;
			drop.TaskCompObj = panel;
			drop.UEPopUp = popup = Obj("UEPopUp", null, false);
		});
		// Every test that uses Level starts 1.5 s into the level.
		Host.Run(1.5f);
	}

	/// <summary>An activator hit by an Enemy shows none of its points, by the Player exactly one.</summary>
	static GameObject OnlyThePlayerShowsOne(GameObject activator, GameObject[] points)
	{
		// The Enemy hit comes first, and no point may be active after it.
		activator.SendMessage("OnTriggerEnter", Hit("Enemy"));
		Assert.DoesNotContain(points, p => p.activeSelf);
		activator.SendMessage("OnTriggerEnter", Hit("Player"));
		return points.Single(p => p.activeSelf);
	}

	[Fact]
	public void PlayerShowsOneRandomPickupPoint()
	{
		// Each group holds the point (child 0), a walker and a marker (child 2); the marker of the
		// point that is shown must be switched on as well.
		GameObject[] points = Enumerable.Range(0, 3).Select(i =>
		{
			GameObject stopGroup = Obj("Stop" + i);
			GameObject point = Obj("Point" + i, stopGroup, false);
			point.AddComponent<bl_MiniMapItem>().shown = false;
			Obj("Walker", stopGroup);
			Obj("Marker", stopGroup, false);
			return point;
		}).ToArray();
		PickUpPointActivator activator = Add<PickUpPointActivator>("Activator");
		activator.PickUpPoints = points;
		GameObject shown = OnlyThePlayerShowsOne(activator.gameObject, points);
		Assert.True(shown.transform.parent.GetChild(2).gameObject.activeSelf);
		Assert.True(shown.GetComponent<bl_MiniMapItem>().shown);
	}

	[Fact]
	public void PickUpAChild()
	{
		Level(2);
		stop.SendMessage("OnTriggerEnter", Hit("Enemy"));
		Assert.True(stop.activeSelf);
		// busCollider sits on the car itself, which is tagged Player.
		stop.SendMessage("OnTriggerEnter", busCollider);
		Assert.False(stop.activeSelf);
		Assert.False(stop.GetComponent<bl_MiniMapItem>().shown);
		// Bus 2 uses doors[1], which must be enabled and set to OpenDoor 2.
		Assert.True(doors[1].enabled);
		Assert.Equal(2, doors[1].GetInteger("OpenDoor"));
		Assert.False(controls.activeSelf);
		Assert.False(marker.activeSelf);
		Assert.Equal(4, cameraRig.cameraChangeCount);
		// At 2.7 s child1 must stand at stop1. Six seconds later the door is at OpenDoor 1 and the
		// child sits under Child12, but the controls stay hidden until about three more seconds
		// pass, when the camera count also returns to 0.
		Host.Run(2.7f);
		Assert.True(Vector3.Distance(GameObject.Find("stop1").transform.position, child1.transform.position) < 0.01f);
		Host.Run(6);
		Assert.Equal(1, doors[1].GetInteger("OpenDoor"));
		Assert.Equal("Child12", child1.transform.parent.name);
		Assert.True(child1.GetComponent<Animator>().GetBool("sit"));
		Assert.False(child1.GetComponent<Animator>().GetBool("walk"));
		Assert.False(controls.activeSelf);
		Host.Run(3);
		Assert.True(controls.activeSelf);
		Assert.False(stopCollider.activeSelf);
		Assert.Equal(0, cameraRig.cameraChangeCount);
		// Child12 is 1 unit behind the car on z, so moving the car to (0, 0, 30) must carry the
		// seated child to (0, 0, 29).
		car.transform.position = new Vector3(0, 0, 30);
		Assert.Equal(new Vector3(0, 0, 29), child1.transform.position);
		// Turning the stop back on must show its marker and its collider again.
		stop.SetActive(true);
		Assert.True(marker.activeSelf);
		Assert.True(stopCollider.activeSelf);
	}

	[Theory]
	[InlineData(9)]
	[InlineData(12)]
	[InlineData(15)]
	public void PickupOpensTheSelectedBussDoor(int bus)
	{
		Level(bus);
		stop.SendMessage("OnTriggerEnter", busCollider);
		// Exactly one door, doors[bus - 1], must be both enabled and set to OpenDoor 2.
		Assert.Equal(doors[bus - 1], doors.Single(d => d.enabled));
		Assert.Equal(doors[bus - 1], doors.Single(d => d.GetInteger("OpenDoor") == 2));
	}

	[Theory]
	[InlineData(0, 2, "Level2")]
	[InlineData(3, 4, "LevelComplete")]
	public void FirstTimePickup(int pickedUpBefore, int pickedUpAfter, string level)
	{
		// A FirstTimePickedUp of 0 must become 2 and lead to Level2, and a 3 must become 4 and
		// lead to LevelComplete.
		PlayerPrefs.SetInt("FirstTimePickedUp", pickedUpBefore);
		GameObject trigger = null, door = null, otherDoor = null;
		GameObject[] stops = null;
		Load("Level2", () =>
		{
			cameraRig = Add<RCCCamManager>("RCCCamera");
			controls = Obj("Controls");
			stopCollider = Obj("StopCollider");
			car = Obj("Car1", null, true, 0, -20);
			car.tag = "Player";
			door = Add<Animator>("BusDoor1", car, false).gameObject;
			otherDoor = Obj("BusDoor11", car);
			Obj("bustrigger", car, true, -1, -19);
			Obj("Child11", car, true, 0, -20);
			Obj("Child21", car, true, 0, -21);
			// Four stops are placed at z -21 to -24, and after loading only the first two may be
			// active.
			stops = Enumerable.Range(1, 4).Select(i => Obj("stop" + i, null, true, -3, -20 - i)).ToArray();
			GameObject busStop = Obj("BusStop", null, true, -5, -20);
			child1 = Obj("Child1", busStop, true, -8, -20);
			child2 = Obj("Child2", busStop, true, -8, -22);
			busStop.AddComponent<ChildrenManager1>().children = new[] { child1, child2, Obj("Child3", busStop, false) };
			foreach (GameObject child in new[] { child1, child2 })
			{
				child.AddComponent<Animator>();
				ChildrenTest1 walker = child.AddComponent<ChildrenTest1>();
				walker.ColliderObj = stopCollider;
				walker.ButtonsObj = controls;
				walker.BusDoor1 = door;
			}
			trigger = Obj("PickupTrigger1", busStop);
			PickupTrigger1 pickup = trigger.AddComponent<PickupTrigger1>();
			pickup.BusStopobj = marker = Obj("StopMarker");
			pickup.ColliderOBj = stopCollider;
			pickup.ButtonsObj = controls;
			pickup.BusDoor1 = door;
			pickup.BusDoor11 = otherDoor;
		});
		Assert.Equal(new[] { true, true, false, false }, stops.Select(s => s.activeSelf));
		Host.Run(1.5f);
		trigger.SendMessage("OnTriggerEnter", Hit("Enemy"));
		Assert.False(door.activeSelf);
		// Only the car's own collider opens BusDoor1 and hides BusDoor11.
		trigger.SendMessage("OnTriggerEnter", car.AddComponent<BoxCollider>());
		Assert.True(door.activeSelf);
		Assert.False(otherDoor.activeSelf);
		Assert.False(controls.activeSelf);
		Assert.False(marker.activeSelf);
		Assert.Equal(4, cameraRig.cameraChangeCount);
		// The stop collider must still be on at 3.9 s and off by 4.1 s, and by then the trigger
		// object has to be gone, so Find returns null.
		Host.Run(3.9f);
		Assert.True(stopCollider.activeSelf);
		Host.Run(0.2f);
		Assert.False(stopCollider.activeSelf);
		Assert.Null(GameObject.Find("PickupTrigger1"));
		// Frames run until FirstTimePickedUp changes, up to 900 of them, so a walk that never ends
		// fails the asserts instead of looping forever.
		for (int frame = 0; frame < 900 && PlayerPrefs.GetInt("FirstTimePickedUp") == pickedUpBefore; frame++)
		{
			Host.Frame();
		}
		Assert.Equal("Child11", child1.transform.parent.name);
		Assert.Equal(pickedUpAfter, PlayerPrefs.GetInt("FirstTimePickedUp"));
		Assert.Equal(1, door.GetComponent<Animator>().GetInteger("OpenDoor"));
		Assert.True(controls.activeSelf);
		Assert.Equal(0, cameraRig.cameraChangeCount);
		// The scene change appears one frame later.
		Host.Frame();
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void GettingOffWalksBackOutOfTheBus()
	{
		Level(1);
		Transform end = GameObject.Find("Child1d2").transform;
		// Child1d2 is turned to 90° so that the passengers' final facing can be checked against
		// it.
		end.rotation = Quaternion.Euler(0, 90, 0);
		GameObject firstTime = Obj("Child1", null, true, 5, 5);
		firstTime.AddComponent<Animator>();
		firstTime.AddComponent<ChildrenTest1>();
		stop.SendMessage("OnTriggerEnter", busCollider);
		// Ten seconds let the pickup finish, so child1 is seated before CheckNewPoints rebuilds
		// its route.
		Host.Run(10);
		child1.GetComponent<ChildrenTest>().CheckNewPoints();
		firstTime.GetComponent<ChildrenTest1>().CheckNewPoints();
		Host.Run(1);
		// One second after CheckNewPoints, child1 must have left the car's hierarchy.
		Assert.Null(child1.transform.parent);
		Assert.Equal(new[] { "Child12", "Child11", "bustrigger", "stop1", "Child1d1", "Child1d2" }, child1.GetComponent<ChildrenTest>().newpoints.Select(p => p.name));
		Host.Run(16);
		// The car moves after 16 s of walking, and neither child may follow it; both must stay at
		// Child1d2.
		car.transform.position = new Vector3(0, 0, 30);
		foreach (GameObject child in new[] { child1, firstTime })
		{
			Assert.Equal(end.position, child.transform.position);
			// It faces away from the last point's facing.
			Assert.Equal(270, child.transform.eulerAngles.y, 2);
		}
	}

	[Fact]
	public void PassengerIsTakenInAndComesBackAfter20s()
	{
		Level(1);
		PassengerDisable passenger = child1.AddComponent<PassengerDisable>();
		passenger.ColliderObj = stopCollider;
		passenger.ButtonsObj = controls;
		// One frame lets the new PassengerDisable start before the test fakes a pickup in
		// progress: controls hidden and camera count at 4.
		Host.Frame();
		controls.SetActive(false);
		cameraRig.cameraChangeCount = 4;
		child1.transform.position = new Vector3(5, 0, 5);
		// A Player hit leaves the passenger alone. Only a hit tagged PassengerDisable must hide
		// it, move it back to its start at (-8, 0, -20), save its name, and restore the controls,
		// the camera count and the stop collider.
		child1.SendMessage("OnTriggerEnter", Hit("Player"));
		Assert.True(child1.activeSelf);
		child1.SendMessage("OnTriggerEnter", Hit("PassengerDisable"));
		Assert.False(child1.activeSelf);
		Assert.Equal(new Vector3(-8, 0, -20), child1.transform.position);
		Assert.Equal("Child1", PlayerPrefs.GetString("PassengerName"));
		Assert.False(stopCollider.activeSelf);
		Assert.True(controls.activeSelf);
		Assert.Equal(0, cameraRig.cameraChangeCount);
		// The passenger must reappear between 19.9 s and 20.1 s.
		Host.Run(19.9f);
		Assert.False(child1.activeSelf);
		Host.Run(0.2f);
		Assert.True(child1.activeSelf);
	}

	[Fact]
	public void PlayerTurnsOnOneRandomDropPoint()
	{
		GameObject[] points = Enumerable.Range(0, 3).Select(i =>
		{
			GameObject point = Obj("DropPoint" + i, null, false);
			point.AddComponent<bl_MiniMapItem>().shown = false;
			DropCheck drop = point.AddComponent<DropCheck>();
			drop.TouchedObj = Obj("Touched", null, false);
			drop.ColliderObj = Obj("Collider", null, false);
			drop.BusStop = Obj("Marker", null, false);
			drop.enabled = false;
			return point;
		}).ToArray();
		DropPointActivator activator = Add<DropPointActivator>("Activator");
		activator.DropPoints = points;
		GameObject shown = OnlyThePlayerShowsOne(activator.gameObject, points);
		Assert.True(shown.GetComponent<DropCheck>().enabled);
		Assert.True(shown.GetComponent<DropCheck>().BusStop.activeSelf);
		Assert.True(shown.GetComponent<bl_MiniMapItem>().shown);
	}

	Collider Front()
	{
		// Places a FrontCheck-tagged collider 3 units ahead of the car on z;
		// DropOffOnceWhileTheBusStays expects this one, and not the bus collider, to trigger the
		// drop.
		GameObject front = Obj("Front", car, true, 0, -17);
		front.tag = "FrontCheck";
		return front.AddComponent<BoxCollider>();
	}

	void Stay(Collider collider, float seconds)
	{
		// Runs about seconds × 60 frames, counting 60 frames to a second, and sends OnTriggerStay
		// before each frame.
		for (int i = 0; i < seconds * 60; i++)
		{
			dropPoint.SendMessage("OnTriggerStay", collider);
			Host.Frame();
		}
	}

	[Fact]
	public void DropOffOnceWhileTheBusStays()
	{
		// The saved PassengerName is what makes child1, and not child2, appear at the drop.
		PlayerPrefs.SetString("PassengerName", "Child1");
		PlayerPrefs.SetInt("Bus2", 1);
		PlayerPrefs.SetInt("Bus8", 1);
		Level(2);
		child1.SetActive(false);
		// The car waits by the drop point at (40, 0, 0), and five seconds of contact from the bus
		// collider alone drop nobody.
		car.transform.position = new Vector3(40, 0, -3);
		Stay(busCollider, 5);
		Assert.False(child1.activeSelf);
		Collider front = Front();
		// The FrontCheck collider must stay about 3.5 s: the passenger is not out at 3.4 s and is
		// out by 3.6 s.
		Stay(front, 3.4f);
		Assert.False(child1.activeSelf);
		Stay(front, 0.2f);
		Assert.True(child1.activeSelf);
		Assert.False(child2.activeSelf);
		Assert.Equal(car.GetComponent<RCCCarControllerV2>().DropPos.position, child1.transform.position);
		Assert.False(controls.activeSelf);
		Assert.Null(GameObject.Find("DropMarker"));
		Assert.Equal(5, cameraRig.cameraChangeCount);
		Stay(front, 3);
		Assert.True(controls.activeSelf);
		Assert.Equal(0, cameraRig.cameraChangeCount);
		Assert.True(panel.activeSelf);
		Assert.False(dropPoint.GetComponent<bl_MiniMapItem>().shown);
		Assert.Equal("SetStatusWithDelay LevelComplete 1", AdsManager.Instance.heard.Last());
		Assert.Equal(new[] { PlayerPrefs.GetInt("TotalCoins") }, PlayGameServicesHandler.Instance.scores);
		Assert.True(PlayerPrefs.GetInt("TotalCoins") > 0);
		Assert.Equal(new[] { 0, 3 }, PlayGameServicesHandler.Instance.achievements);
		// Ten more seconds at the stop must not report the score again.
		Stay(front, 10);
		Assert.Single(PlayGameServicesHandler.Instance.scores);
	}

	[Fact]
	public void EveryThirdDropOffShowsTheUnlockPopup()
	{
		int popups = 0;
		// Three fresh levels with one drop-off each, sharing the same PlayerPrefs; the popup must
		// show in exactly one of them.
		for (int round = 0; round < 3; round++)
		{
			Level(1);
			Stay(Front(), 7);
			Assert.True(panel.activeSelf);
			popups += popup.activeSelf ? 1 : 0;
		}
		Assert.Equal(1, popups);
	}
}
