using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine, with empty PlayerPrefs in a file of its own and the
/// stand-ins' records cleared, and builds the objects a scene would hold.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Host.Reset();
		PlayerPrefs.DeleteAll();
		AdsManager.Instance.heard.Clear();
		Purchaser.Instance.asked.Clear();
		PlayGameServicesHandler.Instance.scores.Clear();
		PlayGameServicesHandler.Instance.achievements.Clear();
	}

	public void Dispose()
	{
		Host.Reset();
		File.Delete(prefsFile);
	}

	/// <summary>Loads the scene as Unity would (Awake and OnEnable once all its objects exist) and runs its first frame.</summary>
	protected static void Load(string name, Action build)
	{
		Host.RegisterScene(name, build);
		Application.LoadLevel(name);
		Host.Frame();
	}

	protected static GameObject Obj(string name = "", GameObject parent = null, bool active = true, float x = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0, z);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(string name = "", GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	protected static SoundController Sound()
	{
		SoundController sound = Add<SoundController>("SoundController");
		sound.MusicSource = sound.gameObject.AddComponent<AudioSource>();
		sound.ClickSource = Add<AudioSource>("Clicks", sound.gameObject);
		sound.FuelAlertSource = Add<AudioSource>("FuelAlert", sound.gameObject);
		sound.NextClick = new AudioClip();
		sound.HornClick = new AudioClip();
		return sound;
	}

	/// <summary>A collider on a child of a root with that tag, as on the player's bus.</summary>
	protected static Collider Hit(string tag)
	{
		GameObject root = Obj(tag + "Root");
		root.tag = tag;
		GameObject part = Obj(tag, root);
		part.tag = tag;
		return part.AddComponent<BoxCollider>();
	}
}
