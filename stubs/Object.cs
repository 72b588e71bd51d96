// Stand-in for the Unity engine (nothing is drawn): Object (lifetime, cloning, finding) and GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = x is null || x.destroyed, yn = y is null || y.destroyed;
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;
		public override string ToString() => this ? name + " (" + GetType().FullName + ")" : "null";

		internal Object Copy() => (Object)MemberwiseClone();

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target) => GameObject.Of(target).Root().keep = true;

		public static Object Instantiate(Object original) => Clone(original, false, default, default);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Clone(original, true, position, rotation);

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			var src = GameObject.Of(original);
			if (src is null)
			{
				var o = original.Copy();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			var root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = placed ? position : src.transform.position;
			root.transform.localRotation = placed ? rotation : src.transform.rotation;
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				// Every field was already copied by MemberwiseClone, private ones included; here
				// the fields declared below Component, Behaviour and MonoBehaviour are remapped so
				// that references into the copied tree point at the copies. Unity copies only
				// serialized fields, and a private field without SerializeField gets its initial
				// value in the clone.
				for (var t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
				c.OnCloned();
			}
			Engine.Sync(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { layer = s.layer, tag = s.tag, self = s.self };
			Transform st = s.transform, t = g.transform;
			map[s] = g;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.par = parent; parent.children.Add(t); }
			foreach (var c in s.comps.Skip(1))
			{
				var k = (Component)c.Copy();
				k.go = g;
				if (k is MonoBehaviour m) m.awoken = m.live = m.started = false;
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (var ch in st.children) CopyTree(ch.gameObject, t, map);
			return g;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a && a.Rank == 1)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l)
			{
				var n = (IList)System.Activator.CreateInstance(v.GetType());
				foreach (var x in l) n.Add(Remap(x, map));
				return n;
			}
			// Any other value, an instance of a serializable class included, is returned as it is,
			// so the clone shares it with the original, whereas Unity gives the clone its own copy
			// of such a class.
			return v;
		}

		static IEnumerable<Object> Live() =>
			Engine.objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g));

		public static Object FindObjectOfType(Type type) => Live().FirstOrDefault(type.IsInstanceOfType);

		public static Object[] FindObjectsOfType(Type type)
		{
			var l = Live().Where(type.IsInstanceOfType).ToArray();
			var a = Array.CreateInstance(type, l.Length);
			Array.Copy(l, a, l.Length);
			return (Object[])a;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true, keep, asset;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			Engine.objects.Add(this);
		}

		internal static GameObject Of(Object o) => o as GameObject ?? (o as Component)?.go;
		internal GameObject Root() => transform.root.gameObject;

		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.par == null || transform.par.go.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.Sync(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (var g in Tree()) g.self = state;
			Engine.Sync(this);
		}

		internal IEnumerable<GameObject> Tree() => transform.children.ToArray().SelectMany(c => c.go.Tree()).Prepend(this);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (var a in type.GetCustomAttributesData().Where(a => a.AttributeType == typeof(RequireComponent)))
				foreach (var arg in a.ConstructorArguments)
					if (arg.Value is Type rt && GetComponent(rt) == null) AddComponent(rt);
			var c = (Component)System.Activator.CreateInstance(type);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour m) Engine.Activate(m);
			return c;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
		}

		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (var g in Engine.objects.ToArray())
			{
				if (g.name != path[0] || !g.activeInHierarchy) continue;
				if (path.Length == 1) return g;
				if (g.transform.par != null) continue;
				var t = g.transform.Find(path[1]);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}
}
