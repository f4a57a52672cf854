// Stand-in for the engine's Resources and prefab assets: Resources.Load(name) reads
// Resources/<name>.json beside the program. Each key of that JSON object is a child path from the
// prefab's root ("" is the root; in the scene file the first segment is a root object), made in
// file order; its value lists components, by type name or as {"type": …, field: value}, and an
// entry without "type" may hold "position" and "active". A texture named in a field is a blank one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	/// <summary>
	/// Loads a prefab as an empty asset GameObject, cached by path. Its child objects and
	/// components are built from the JSON file only when Object.Instantiate runs.
	/// </summary>
	public static class Resources {
		static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		/// The prefab asset, or null when there is no such file.
		public static Object Load(string path, Type systemTypeInstance) {
			if (loaded.TryGetValue(path, out GameObject found)) return found;
			if (!File.Exists(Prefabs.FileOf(path))) return null;
			// Unlike Unity, the type argument is ignored. The prefab returned carries only a
			// Transform, so GetComponent on it adds a blank component instead of finding the
			// prefab's own.
			GameObject g = new GameObject(path) { isAsset = true, prefabName = path };
			loaded[path] = g;
			return g;
		}

		/// <summary>
		/// Does nothing here, while Unity frees the assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	static class Prefabs {
		internal static string FileOf(string name) {
			return Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
		}

		static Type TypeOf(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		/// Builds a prefab's objects, without waking them.
		internal static GameObject Build(string name, bool scene) {
			return Make(name, scene)[0];
		}

		internal static List<GameObject> BuildScene(string name) {
			List<GameObject> roots = Make(name, true);
			Engine.roots.AddRange(roots);
			return roots;
		}

		static List<GameObject> Make(string file, bool scene) {
			JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FileOf(file)));
			List<GameObject> roots = new List<GameObject>();
			Dictionary<string, GameObject> paths = new Dictionary<string, GameObject>();
			GameObject root = scene ? null : new GameObject(file);
			if (root != null) { roots.Add(root); paths[""] = root; }

			Func<string, GameObject> at = null;
			at = path => {
				if (paths.TryGetValue(path, out GameObject g)) return g;
				int cut = path.LastIndexOf('/');
				string parentPath = cut < 0 ? (scene ? null : "") : path.Substring(0, cut);
				g = new GameObject(path.Substring(cut + 1));
				if (parentPath == null) roots.Add(g);
				else {
					Transform p = at(parentPath).transform;
					g.transform._parent = p;
					p.children.Add(g.transform);
				}
				paths[path] = g;
				return g;
			};

			List<(Component, JsonElement)> fields = new List<(Component, JsonElement)>();
			List<GameObject> hidden = new List<GameObject>();
			foreach (JsonProperty entry in doc.RootElement.EnumerateObject()) {
				GameObject g = at(entry.Name);
				foreach (JsonElement c in entry.Value.EnumerateArray()) {
					if (c.ValueKind == JsonValueKind.String) { Add(g, TypeOf(c.GetString())); continue; }
					if (c.TryGetProperty("type", out JsonElement type)) { fields.Add((Add(g, TypeOf(type.GetString())), c)); continue; }
					if (c.TryGetProperty("position", out JsonElement pos)) g.transform.localPosition = (Vector3)Value(pos, typeof(Vector3), at);
					if (c.TryGetProperty("active", out JsonElement act) && !act.GetBoolean()) hidden.Add(g);
				}
			}
			foreach ((Component c, JsonElement values) in fields) {
				foreach (JsonProperty p in values.EnumerateObject()) {
					if (p.Name == "type") continue;
					Set(c, p.Name, p.Value, at);
				}
			}
			foreach (GameObject g in hidden) g.active = false;
			return roots;
		}

		static Component Add(GameObject g, Type type) {
			return type == typeof(Transform) ? g.transform : g.AddRaw(type);
		}

		static void Set(Component c, string name, JsonElement value, Func<string, GameObject> paths) {
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = c.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(c, Value(value, f.FieldType, paths)); return; }
				PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
				if (p != null) { p.SetValue(c, Value(value, p.PropertyType, paths)); return; }
			}
			throw new ArgumentException(c.GetType().Name + " has no field " + name);
		}

		static object Value(JsonElement v, Type type, Func<string, GameObject> paths) {
			if (type == typeof(Vector3) || type == typeof(Vector2)) {
				float[] n = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
				Vector3 r = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
				return type == typeof(Vector2) ? (object)(Vector2)r : r;
			}
			if (type.IsArray) {
				JsonElement[] items = v.EnumerateArray().ToArray();
				Array a = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Value(items[i], type.GetElementType(), paths), i);
				return a;
			}
			if (v.ValueKind == JsonValueKind.String && typeof(Texture).IsAssignableFrom(type)) return new Texture2D(8, 8) { name = v.GetString() };
			if (v.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(type) && type != typeof(Object)) {
				GameObject g = paths(v.GetString());
				if (type == typeof(GameObject)) return g;
				return type == typeof(Transform) ? g.transform : g.Find(type) ?? g.AddRaw(type);
			}
			if (v.ValueKind == JsonValueKind.String) return type.IsEnum ? Enum.Parse(type, v.GetString()) : v.GetString();
			if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) return v.GetBoolean();
			return Convert.ChangeType(v.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
