// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): a plain stand-in that holds the scene tree and runs the scripts'
// messages as the engine does. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Holds the scene tree as plain objects and passes activation, messages and coroutines to
	/// Engine. A destroyed object compares equal to null, as in Unity. Unlike Unity, a missing
	/// component or child path is created when asked for, and world positions ignore rotation.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// Builds a fresh copy of a prefab loaded by Resources.Load, placed at position.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = original as GameObject;
			// Unity clones any object in its current state. Here only a GameObject returned by
			// Resources.Load can be cloned, and anything else throws ArgumentException. The copy
			// is rebuilt from the prefab's file, so changes made to the loaded prefab at run time
			// are not carried over.
			if (prefab == null || prefab.prefabName == null) throw new ArgumentException("only prefabs can be instantiated here");
			GameObject g = Prefabs.Build(prefab.prefabName, false);
			g.name = prefab.name + "(Clone)";
			g.transform.localPosition = position;
			g.transform.rotation = rotation;
			Engine.Attach(g);
			return g;
		}

		/// Removes the object at the end of the frame.
		public static void Destroy(Object o) {
			if (!IsNull(o)) Engine.destroyQueue.Add(o);
		}

		/// Active objects only, in an array of the asked type.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.AllObjects()) {
				if (!g.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(g);
				else found.AddRange(g.components.Where(c => type.IsInstanceOfType(c)));
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isAsset;
		internal string prefabName;
		public int layer;

		public GameObject(string name) {
			this.name = name;
			AddRaw(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if (destroyed || isAsset || !active) return false;
				Transform p = transform.parent;
				return p == null ? Engine.IsRoot(this) : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
			if (was && !activeInHierarchy) Engine.Deactivate(this);
		}

		internal Component AddRaw(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal Component Find(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		/// The component of that type; an object that has none gets one, as a blank placeholder.
		public Component GetComponent(Type type) {
			Component c = Find(type);
			// Unity returns null when the object has no such component. Here a blank one is added
			// and, on an active object, woken through Engine.Activate, so only abstract types give
			// null.
			if (c == null && !type.IsAbstract) {
				c = AddRaw(type);
				if (activeInHierarchy) Engine.Activate(this);
			}
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() {
			foreach (GameObject g in Engine.Walk(this)) {
				if (!g.activeInHierarchy) continue;
				Component c = g.Find(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// Calls the method of that name on every component of the object.
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (Engine.Call(c, methodName, value == null ? new object[0] : new object[] { value })) received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// Active objects only: "/a/b" and "a/b" are root a, then child path b; a bare name
		/// matches any active object of that name.
		public static GameObject Find(string path) {
			string p = path.TrimStart('/');
			if (!path.StartsWith("/") && !p.Contains("/")) {
				return Engine.AllObjects().FirstOrDefault(g => g.name == p && g.activeInHierarchy);
			}
			string[] parts = p.Split('/');
			foreach (GameObject root in Engine.roots.ToArray()) {
				if (root.name != parts[0] || root.destroyed) continue;
				Transform t = root.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.Child(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal bool awoken, started, live;
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) {
					if (value) Engine.Activate(gameObject);
					else if (live) { live = false; Engine.Call(this, "OnDisable"); }
				}
			}
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal string method;
		internal MonoBehaviour owner;
		internal int resumeFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) {
			Coroutine c = StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
			if (c != null) c.method = methodName;
			return c;
		}
		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.routine == routine) c.done = true;
		}
		/// Stops the coroutines started by that method name.
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.method == methodName) c.done = true;
		}
		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}

		/// A repeat rate of 0 or less invokes once.
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Any(i => i.owner == this && i.method == methodName); }
	}

	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}
		public Vector3 position {
			// Unlike Unity, parent rotation is left out: world position is the parent's position
			// plus the local position scaled by the parent's lossy scale.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set {
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		/// Setting the parent keeps the world position.
		public Transform parent {
			get { return _parent; }
			set { SetParent(value); }
		}
		public void SetParent(Transform value) {
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (_parent != null) _parent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			_parent = value;
			if (value != null) value.children.Add(this);
			else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
			position = world;
			bool now = gameObject.activeInHierarchy;
			if (!was && now) Engine.Activate(gameObject);
			if (was && !now) Engine.Deactivate(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal Transform Child(string childName) {
			return children.FirstOrDefault(c => c.gameObject.name == childName && !c.gameObject.destroyed);
		}

		/// The named child by path; a child that the prefab or scene does not list is created
		/// empty, as a blank placeholder.
		public Transform Find(string path) {
			// Unity returns null for a missing child; this Find never does.
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform c = t.Child(part);
				if (c == null) {
					GameObject g = new GameObject(part);
					g.isAsset = gameObject.isAsset;
					g.transform._parent = t;
					t.children.Add(g.transform);
					c = g.transform;
				}
				t = c;
			}
			return t;
		}
	}
}
