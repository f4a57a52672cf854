// Stand-in for the engine's player loop: scene roots, the scripts' lifecycle messages, frames of
// fixed game time, coroutines, Invoke, end-of-frame Destroy, 2D triggers and Animator end events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static TextWriter output = Console.Out;
		/// Exceptions that the scripts threw; the engine logs them and goes on, as the real one does.
		public static int exceptions;
		public static int frame;
		/// Counts the starts in this process, so that a service's session ends with its start.
		public static int starts;

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroyQueue = new List<Object>();
		static List<Action> later = new List<Action>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		/// Forgets the whole scene and the game time, for a new start in the same process.
		public static void Reset() {
			foreach (GameObject g in AllObjects().ToList()) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			roots.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); touching.Clear(); later.Clear();
			frame = 0; Time.time = 0; exceptions = 0; starts++;
			Input.keys.Clear(); Application.quitRequested = false; AudioListener.volume = 1;
		}

		/// Builds the scene file: every root is built before any Awake runs.
		public static void LoadScene(string file) {
			List<GameObject> built = Prefabs.BuildScene(file);
			foreach (GameObject g in built) Activate(g);
		}

		internal static bool IsRoot(GameObject g) { return roots.Contains(g); }

		internal static void Attach(GameObject g) {
			roots.Add(g);
			Activate(g);
		}

		internal static IEnumerable<GameObject> Walk(GameObject g) {
			yield return g;
			foreach (Transform c in g.transform.children.ToArray()) {
				foreach (GameObject d in Walk(c.gameObject)) yield return d;
			}
		}

		internal static IEnumerable<GameObject> AllObjects() {
			return roots.ToArray().SelectMany(Walk);
		}

		static IEnumerable<MonoBehaviour> Live() {
			return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
				.Where(c => c.enabled && c.live && !c.destroyed).ToList();
		}

		/// Awake and OnEnable for what has come alive under g.
		internal static void Activate(GameObject g) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) {
				if (!(c is Behaviour b)) continue;
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
				if (b.enabled && !c.live && g.activeInHierarchy) { c.live = true; Call(c, "OnEnable"); }
			}
			foreach (Transform t in g.transform.children.ToArray()) Activate(t.gameObject);
		}

		/// OnDisable under g; its coroutines stop.
		internal static void Deactivate(GameObject g) {
			foreach (Component c in g.components.ToArray()) {
				foreach (Coroutine r in coroutines) if (r.owner == c) r.done = true;
				if (c.live) { c.live = false; Call(c, "OnDisable"); }
			}
			foreach (Transform t in g.transform.children.ToArray()) Deactivate(t.gameObject);
		}

		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// The method of that name, private ones and inherited ones included; with an argument the
		/// one-parameter form comes first.
		internal static MethodInfo Method(Type type, string name, int args) {
			if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			List<MethodInfo> candidates = new List<MethodInfo>();
			for (Type t = type; t != null; t = t.BaseType) candidates.AddRange(t.GetMethods(all).Where(m => m.Name == name));
			found = candidates.FirstOrDefault(m => m.GetParameters().Length == args)
				?? candidates.FirstOrDefault(m => m.GetParameters().Length <= args);
			methods[(type, name, args)] = found;
			return found;
		}

		/// Calls a message on one component; false when it has no such method.
		internal static bool Call(Component c, string name, params object[] args) {
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] given = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) given[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			try {
				object result = m.Invoke(c, given);
				if (result is IEnumerator e && c is MonoBehaviour mb && m.ReturnType == typeof(IEnumerator)) mb.StartCoroutine(e);
			} catch (TargetInvocationException e) {
				Fail(e.InnerException);
			}
			return true;
		}

		/// Fits a message argument to the parameter: numbers to its number type, an object to its
		/// component of that type.
		internal static object Convert(object value, Type type) {
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			if (value is Component c && type == typeof(GameObject)) return c.gameObject;
			if (type.IsEnum) return Enum.Parse(type, value.ToString());
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void Fail(Exception e) {
			exceptions++;
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// Runs one coroutine on to its next yield.
		internal static void Step(Coroutine c) {
			if (c.done) return;
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				c.done = true;
				Fail(e);
				return;
			}
			c.resumeFrame = frame + 1;
		}

		/// One frame of 1/30 s: Start, Update, Invoke, coroutines, triggers, animation events and
		/// the frame's Destroy.
		public static void Frame() {
			frame++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in Live()) {
				if (!m.started && m.live && m.enabled) { m.started = true; Call(m, "Start"); }
			}
			foreach (MonoBehaviour m in Live()) {
				if (m.started && m.live && m.enabled) Call(m, "Update");
			}
			foreach (Invocation i in invokes.ToArray()) {
				if (i.due > Time.time + 0.0001f || !invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && c.resumeFrame <= frame) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Action a in later.ToArray()) {
				later.Remove(a);
				try { a(); } catch (Exception e) { Fail(e); }
			}
			Triggers();
			foreach (Animator a in AllObjects().Where(g => g.activeInHierarchy).Select(g => g.Find(typeof(Animator))).OfType<Animator>().ToList()) {
				a.Tick();
			}
			Input.keys.Clear();
			EndOfFrame();
		}

		/// Destroys what was asked for during the frame.
		public static void EndOfFrame() {
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed) continue;
				if (o is GameObject g) {
					if (g.activeInHierarchy) Deactivate(g);
					foreach (GameObject d in Walk(g).ToList()) {
						foreach (Component c in d.components) { Call(c, "OnDestroy"); c.destroyed = true; }
						d.destroyed = true;
					}
					if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
					roots.Remove(g);
				} else if (o is Component c) {
					if (c.live) { c.live = false; Call(c, "OnDisable"); }
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		/// Each pair of enabled colliders on active objects that begins to overlap sends
		/// OnTriggerEnter2D to both objects.
		static void Triggers() {
			List<Collider2D> all = AllObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					if (all[i].gameObject == all[j].gameObject || !Collider2D.Overlap(all[i], all[j])) continue;
					now.Add((all[i], all[j]));
					if (touching.Contains((all[i], all[j]))) continue;
					all[i].gameObject.SendMessageQuiet("OnTriggerEnter2D", all[j]);
					all[j].gameObject.SendMessageQuiet("OnTriggerEnter2D", all[i]);
				}
			}
			touching = now;
		}

		static void SendMessageQuiet(this GameObject g, string method, object arg) {
			foreach (Component c in g.components.ToArray()) {
				if (c is Behaviour b && !b.enabled) continue;
				Call(c, method, arg);
			}
		}

		/// Runs an answer of a stand-in service in the next frame.
		public static void Later(Action a) { later.Add(a); }

		/// Calls each handler of a stand-in service's event whose object is still in the scene.
		public static void Raise(Delegate handlers, params object[] args) {
			if (handlers == null) return;
			foreach (Delegate d in handlers.GetInvocationList()) {
				if (d.Target is Object o && o.destroyed) continue;
				try { d.DynamicInvoke(args); } catch (System.Reflection.TargetInvocationException e) { Fail(e.InnerException); }
			}
		}

		/// Sends a message to every component of every object, as the player does on pause and quit.
		public static void Broadcast(string method, params object[] args) {
			foreach (GameObject g in AllObjects().ToList()) {
				foreach (Component c in g.components.ToArray()) Call(c, method, args);
			}
		}
	}
}
