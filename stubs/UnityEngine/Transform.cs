// Stand-in for Unity's Transform: local position/rotation/scale under a parent, world position, Translate, children (Find/FindChild make a missing child).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return up; }
			// Leaves the local position, rotation and scale unchanged, so the world pose moves
			// with the new parent; Unity's parent setter keeps the world pose and adjusts the
			// local values.
			set { if (ReferenceEquals(up, value)) return; SetParentQuiet(value); Engine.SyncTree(gameObject); }
		}

		internal void SetParentQuiet(Transform p)
		{
			if (up != null) up.children.Remove(this);
			up = p;
			if (p != null) p.children.Add(this);
		}

		public Transform root { get { return up == null ? this : up.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.children.Find(c => c.name == part);
				// Creates and attaches a child with the missing name and returns it, where Unity
				// returns null.
				if (next == null) { next = new GameObject(part).transform; next.parent = t; }
				t = next;
			}
			return t;
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return up == null ? localPosition : up.TransformPoint(localPosition); }
			set { localPosition = up == null ? value : up.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return up == null ? v : up.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (up != null) p = up.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		// along the object's own axes, in world units
		public void Translate(Vector3 translation) { position += rotation * translation; }
	}
}
