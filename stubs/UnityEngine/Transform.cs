// Stand-in for the Unity engine (UnityEngine): the transform tree. Poses are kept relative to the
// parent, so moving or turning a parent carries its children.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each transform's pose relative to its parent and builds world position and rotation by
	/// walking up the parent chain on every read. Unlike Unity, this stub has no scale, so a
	/// parent's scale never enters the world position.
	/// </summary>
	public sealed class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		internal Transform()
		{
		}

		internal IEnumerable<Transform> Children { get { return children; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>The world rotation as Euler degrees, 0 to 360, in Quaternion.Euler's order.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = rotation;
				float x = (float)System.Math.Asin(System.Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1f, 1f));
				float y = (float)System.Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
				float z = (float)System.Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(float radians)
		{
			return (float)((radians * 180 / System.Math.PI + 360) % 360);
		}

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = worldPosition;
				rotation = worldRotation;
				Host.Refresh(gameObject);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			if (forward.magnitude > 1e-5f)
			{
				rotation = Quaternion.LookRotation(forward);
			}
		}
	}
}
