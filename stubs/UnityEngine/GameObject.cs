// Stand-in for Unity's GameObject: active state, components (engine ones and [AddOnDemand] ones added on demand), Find that makes what is missing, SendMessage, deep copy for Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool keep;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			new Transform().Attach(this);
			if (register) Engine.all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)comps[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { Transform p = transform.parent; return active && (p == null || p.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.SyncTree(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			Engine.Sync(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			// A missing component of a type that is made on demand is added here and then
			// returned. Unity's GetComponent never adds a component; it gives null when none is
			// found.
			return MadeOnDemand(type) ? AddComponent(type) : null;
		}

		static bool MadeOnDemand(Type t)
		{
			if (t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return false;
			if (t.IsDefined(typeof(AddOnDemandAttribute), true)) return true;
			return t.Assembly == typeof(GameObject).Assembly && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform);
		}

		public T GetComponentInChildren<T>() where T : Component { T[] all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : null; }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.comps) if (c is T t) found.Add(t);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in comps.ToArray())
					if (c is MonoBehaviour b && !b.destroyed && Engine.FindMethod(b.GetType(), methodName, true) != null)
					{
						received = true;
						Engine.Call(b, methodName, value, true);
					}
			if (!received && options == SendMessageOptions.RequireReceiver) Engine.Error("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.all)
				if (go.name == parts[parts.Length - 1] && go.activeInHierarchy && PathMatches(go.transform, parts, name.StartsWith("/"))) return go;
			// When no active object matches a one-part name, this stub makes a new object with
			// that name and returns it. Unity's GameObject.Find returns null when nothing matches.
			if (parts.Length == 1) return new GameObject(parts[0]);
			return Find(parts[0]).transform.Find(name.Trim('/').Substring(parts[0].Length + 1)).gameObject;
		}

		static bool PathMatches(Transform t, string[] parts, bool fromRoot)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return !fromRoot || t == null;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			for (int i = comps.Count - 1; i > 0; i--) comps[i].Detach();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			transform.destroyed = true;
			destroyed = true;
			Engine.all.Remove(this);
		}

		internal static GameObject CloneTree(GameObject src, bool pose, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			GameObject root = Copy(src, null, map, copies);
			root.name = src.name + "(Clone)";
			if (pose) { root.transform.position = position; root.transform.rotation = rotation; }
			foreach (Component c in copies)
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
			foreach (Component c in copies) Engine.Sync(c);
			return root;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject go = new GameObject(src.name);
			go.active = src.active;
			map[src] = go;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.SetParentQuiet(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			for (int i = 1; i < src.comps.Count; i++)
			{
				Component c = (Component)src.comps[i].CloneRaw();
				c.Attach(go);
				c.OnCloned();
				map[src.comps[i]] = c;
				copies.Add(c);
			}
			foreach (Transform child in st.children.ToArray()) Copy(child.gameObject, t, map, copies);
			return go;
		}
	}
}
