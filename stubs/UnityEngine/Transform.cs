// Stand-in for the Unity engine: the transform hierarchy, with local and world poses.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation, unlike Unity, whose lossyScale
		/// folds in the non-uniform scale of a rotated parent.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
					if (value.gameObject.isPrefab)
					{
						Engine.MakePrefab(gameObject);
					}
				}
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		public Vector3 TransformPoint(Vector3 thePoint)
		{
			Vector3 local = localPos + localRot * Vector3.Scale(localScl, thePoint);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 thePoint)
		{
			Vector3 local = (parentTransform == null ? thePoint : parentTransform.InverseTransformPoint(thePoint)) - localPos;
			local = Quaternion.Inverse(localRot) * local;
			return new Vector3(Divide(local.x, localScl.x), Divide(local.y, localScl.y), Divide(local.z, localScl.z));
		}

		public Vector3 TransformDirection(Vector3 theDirection)
		{
			return rotation * theDirection;
		}

		public void Translate(Vector3 translation)
		{
			position += TransformDirection(translation);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRot = localRot * Quaternion.Euler(eulerAngles);
		}

		// A child by name, or by a path of names joined with '/'.
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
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

		public bool IsChildOf(Transform parent)
		{
			return this == parent || (parentTransform != null && parentTransform.IsChildOf(parent));
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Enumerates a copy of the children, so reparenting children inside a foreach still visits
		/// each of them, unlike Unity, whose enumerator reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// This transform and all below it, parents first.
		internal List<Transform> Tree()
		{
			List<Transform> tree = new List<Transform>();
			tree.Add(this);
			for (int i = 0; i < tree.Count; i++)
			{
				tree.AddRange(tree[i].children);
			}
			return tree;
		}
	}
}
