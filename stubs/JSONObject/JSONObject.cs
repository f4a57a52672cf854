// A working replacement of the JSON object asset: parses and prints JSON, with the members the
// scripts use (str, Count, indexers, CreateStringObject, true when not null).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject {
	JsonNode node;
	JSONObject parent;
	string key;

	public JSONObject() { node = new JsonObject(); }
	public JSONObject(string json) { node = JsonNode.Parse(json); }
	JSONObject(JsonNode n, JSONObject parent, string key) { node = n; this.parent = parent; this.key = key; }

	public static JSONObject CreateStringObject(string val) { return new JSONObject(JsonValue.Create(val), null, null); }

	/// The text of a string value; null for any other kind.
	public string str {
		get { return node is JsonValue v && v.TryGetValue(out string s) ? s : null; }
	}

	/// Items of an array or fields of an object.
	public int Count {
		get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; }
	}

	public JSONObject this[int index] {
		get {
			if (node is JsonArray a) return index >= 0 && index < a.Count ? Wrap(a[index], null) : null;
			if (node is JsonObject o) return index >= 0 && index < o.Count ? Wrap(o.ElementAt(index).Value, o.ElementAt(index).Key) : null;
			return null;
		}
	}

	public JSONObject this[string name] {
		get { return node is JsonObject o && o.ContainsKey(name) ? Wrap(o[name], name) : null; }
		set { if (node is JsonObject o) o[name] = value == null ? null : value.node?.DeepClone(); }
	}

	JSONObject Wrap(JsonNode n, string k) { return new JSONObject(n, this, k); }

	public static implicit operator bool(JSONObject o) { return !ReferenceEquals(o, null); }

	/// The JSON text: numbers and booleans as written, strings quoted.
	public override string ToString() { return node == null ? "null" : node.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }); }
}
