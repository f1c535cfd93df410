// Stand-in for the Unity engine's Transform: parent and children, and the position, rotation and scale values kept; nothing is simulated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
			if (wasActive != gameObject.activeInHierarchy)
			{
				Engine.ActivationChanged(gameObject, gameObject.activeInHierarchy);
			}
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		/// <summary>World position: the parent's position plus the local position (rotation and scale are kept, not applied).</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Only the local rotation is kept here, so a child's world rotation ignores its parents'
		/// turns, and setting it writes the local value unchanged. Unity instead combines the
		/// rotations of every parent into the world rotation.
		/// </summary>
		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
			{
				if (t == other)
				{
					return true;
				}
			}
			return false;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(direction);
			}
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		/// <summary>Nothing is drawn, so a turn about an axis is not kept.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
