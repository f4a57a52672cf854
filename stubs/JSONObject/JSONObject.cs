// A working replacement of the JSON object asset: parses and prints JSON, with the members the
// scripts use (str, Count, indexers, CreateStringObject, true when not null).
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject {
	JsonNode node;

	public JSONObject() { node = new JsonObject(); }
	public JSONObject(string json) { node = JsonNode.Parse(json); }
	JSONObject(JsonNode n) { node = n; }

	public static JSONObject CreateStringObject(string val) { return new JSONObject(JsonValue.Create(val)); }

	/// The text of a string value; null for any other kind.
	public string str {
		get { return node is JsonValue v && v.TryGetValue(out string s) ? s : null; }
	}

	/// Items of an array or fields of an object.
	public int Count {
		get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; }
	}

	public JSONObject this[int index] {
		get { return node is JsonArray a && index >= 0 && index < a.Count ? new JSONObject(a[index]) : null; }
	}

	public JSONObject this[string name] {
		get { return node is JsonObject o && o.ContainsKey(name) ? new JSONObject(o[name]) : null; }
		set { if (node is JsonObject o) o[name] = value == null ? null : value.node?.DeepClone(); }
	}

	public static implicit operator bool(JSONObject o) { return !ReferenceEquals(o, null); }

	/// The JSON text: numbers and booleans as written, strings quoted.
	public override string ToString() { return node == null ? "null" : node.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }); }
}
