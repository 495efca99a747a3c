// Stand-in for Unity's Object: name, implicit bool and == that treat destroyed objects as null, Instantiate, DontDestroyOnLoad, FindObjectOfType.
using System;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		internal Object CloneRaw() { return (Object)MemberwiseClone(); }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool pose, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return GameObject.CloneTree(go, pose, position, rotation);
			if (original is Component c)
			{
				GameObject copy = GameObject.CloneTree(c.gameObject, pose, position, rotation);
				return copy.comps[c.gameObject.comps.IndexOf(c)];
			}
			Object o = original.CloneRaw();
			o.name = original.name + "(Clone)";
			return o;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			// Marks the hierarchy's root even when given a child; Unity keeps only root objects
			// and warns otherwise.
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.all)
				if (go.activeInHierarchy)
					foreach (Component c in go.comps)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}
}
