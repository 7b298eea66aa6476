// Stand-in for the Unity engine (UnityEngine), which cannot run here: objects, components and
// behaviours, with only the members the game's scripts call. Host.cs delivers their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Gone at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Host.destroyQueue.Add(obj);
		}

		/// <summary>Keeps the object's root, with its children, when another scene loads.</summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		/// <summary>The first component of type T on an active object, or null.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Host.Refresh(this);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			Host.Refresh(this);
		}

		/// <summary>Calls the method on every component that has it; an IEnumerator result runs as a coroutine.</summary>
		public void SendMessage(string methodName)
		{
			Host.Send(this, methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value)
		{
			Host.Send(this, methodName, new[] { value });
		}

		/// <summary>The first active object with that name, or null.</summary>
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		/// <summary>The most recently created active object with that tag, or null.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.LastOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;

		/// <summary>Setting it sends OnEnable or OnDisable on an active object.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				Host.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>Calls the method by name after that many seconds of scaled time, also while the object is inactive.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.PendingInvoke { owner = this, method = methodName, due = Host.time + time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.PendingInvoke { owner = this, method = methodName, due = Host.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		/// <summary>Runs at once up to the first yield; stops when the object is deactivated.</summary>
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(coroutine);
			Host.Step(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((System.Collections.IEnumerator)Host.Call(this, methodName, new object[0], false));
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal int resumeFrame;
		internal double resumeTime;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
