// Stand-in for the Unity engine (UnityEngine): the transform tree. Poses are kept relative to the
// parent, so moving or turning a parent carries its children.
using System.Collections.Generic;

namespace UnityEngine
{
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
