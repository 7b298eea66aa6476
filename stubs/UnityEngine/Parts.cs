// Stand-in for the Unity engine (UnityEngine): the parts that only hold state here, because the
// renderer, animation, audio and physics are not rebuilt. Physics messages are delivered by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public float speed = 1;

		public void SetBool(string name, bool value) { bools[name] = value; }

		public void SetInteger(string name, int value) { integers[name] = value; }

		/// <summary>Read with GetBool, as in Unity.</summary>
		public void SetTrigger(string name) { bools[name] = true; }

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

		public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public sealed class BoxCollider : Collider
	{
	}

	public sealed class Collision
	{
		/// <summary>For the host: a contact with that object.</summary>
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
	}

	public sealed class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		/// <summary>What PlayOneShot was asked to play, in order.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public sealed class Sprite : Object
	{
	}

	public sealed class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public sealed class GUITexture : Behaviour
	{
	}
}
