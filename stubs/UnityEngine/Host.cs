// Stand-in for the Unity engine (UnityEngine): the player loop. Host is not Unity's; it is what the
// example and the tests call to play the engine's part: run a frame or some seconds, register a
// scene builder by name, and reset to an empty engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class PendingInvoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal float repeat;
		}

		/// <summary>
		/// Every frame advances time by exactly 1/60 s times timeScale here, unlike Unity, where a
		/// frame's deltaTime follows the real time the frame took.
		/// </summary>
		internal const float FrameSeconds = 1f / 60;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static AsyncOperation pendingLoad;
		internal static double time;
		static int frame;
		static int building;

		/// <summary>The builder creates the objects of that scene when Application loads it.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frame++;
			if (pendingLoad != null && pendingLoad.allowSceneActivation)
			{
				string level = pendingLoad.level;
				pendingLoad = null;
				Load(level);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.live && !b.started))
			{
				b.started = true;
				Call(b, "Start", new object[0], true);
			}
			time += Time.deltaTime;
			RunInvokes();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.live))
			{
				Call(b, "Update", new object[0], true);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (coroutines.Contains(c) && frame >= c.resumeFrame && time >= c.resumeTime - 1e-6 && !coroutines.Contains(c.waitFor))
				{
					Step(c);
				}
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.live))
			{
				Call(b, "LateUpdate", new object[0], true);
			}
			foreach (Object o in destroyQueue.ToArray())
			{
				DestroyNow(o);
			}
			destroyQueue.Clear();
		}

		/// <summary>An empty engine: no objects, time 0, timeScale 1; PlayerPrefs are read from their file again.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToArray())
			{
				DestroyNow(o);
			}
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			scenes.Clear();
			pendingLoad = null;
			time = 0;
			frame = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = "";
			PlayerPrefs.Forget();
		}

		static void Load(string level)
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
			{
				DestroyNow(o);
			}
			Application.loadedLevelName = level;
			if (scenes.TryGetValue(level, out Action build))
			{
				List<GameObject> before = objects.ToList();
				building++;
				try
				{
					build();
				}
				finally
				{
					building--;
				}
				foreach (GameObject o in objects.Except(before).Where(o => o.transform.parent == null).ToArray())
				{
					Refresh(o);
				}
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
		}

		static void RunInvokes()
		{
			while (true)
			{
				PendingInvoke next = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).FirstOrDefault();
				if (next == null)
				{
					return;
				}
				if (next.repeat > 0)
				{
					next.due += next.repeat;
				}
				else
				{
					invokes.Remove(next);
				}
				Call(next.owner, next.method, new object[0], false);
			}
		}

		/// <summary>Sends Awake, OnEnable and OnDisable where the object and its children changed state.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
			{
				Refresh(b);
			}
			foreach (Transform child in go.transform.Children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void Refresh(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy)
			{
				coroutines.RemoveAll(c => c.owner == b);
			}
			else if (!b.awoken)
			{
				if (building > 0)
				{
					return;
				}
				b.awoken = true;
				Call(b, "Awake", new object[0], true);
			}
			bool live = b.awoken && b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b);
			if (live != b.live)
			{
				b.live = live;
				Call(b, live ? "OnEnable" : "OnDisable", new object[0], true);
			}
		}

		internal static void Send(GameObject go, string name, object[] args)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				Call(b, name, args, true);
			}
		}

		/// <summary>Calls a method by name, private or public, through base classes. A message may be
		/// missing; a coroutine result is started when asked.</summary>
		internal static object Call(Behaviour b, string name, object[] args, bool startCoroutine)
		{
			(Type, string, int) key = (b.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				}
				methods[key] = method;
			}
			// A method that no component has is skipped silently here, unlike Unity's SendMessage,
			// which by default logs an error when nothing receives it.
			if (method == null)
			{
				return null;
			}
			object result;
			try
			{
				result = method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				// An exception thrown by a script leaves Frame and reaches the caller here, unlike
				// Unity, which logs it and goes on with the frame.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (startCoroutine && result is IEnumerator routine)
			{
				((MonoBehaviour)b).StartCoroutine(routine);
			}
			return result;
		}

		internal static void Step(Coroutine c)
		{
			if (!c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			c.resumeFrame = frame + 1;
			// Only WaitForSeconds and a Coroutine get their own timing here; any other yielded
			// value waits one frame, where Unity times its other yield instructions in their own
			// way.
			c.resumeTime = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
			c.waitFor = c.routine.Current as Coroutine;
		}

		static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.Children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				go.destroyed = true;
				Refresh(go);
				if (go.transform.parent != null)
				{
					go.transform.parent = null;
				}
				objects.Remove(go);
				foreach (Component c in go.components)
				{
					Forget(c);
				}
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is Behaviour b)
				{
					Refresh(b);
				}
				Forget(c);
			}
		}

		static void Forget(Component c)
		{
			invokes.RemoveAll(i => i.owner == c);
			coroutines.RemoveAll(r => r.owner == c);
		}
	}
}
