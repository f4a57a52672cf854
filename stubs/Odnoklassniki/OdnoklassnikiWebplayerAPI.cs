// Stand-in for the web page's social API (OdnoklassnikiWebplayerAPI): a plain stand-in. Its
// account is account.json beside it; each API method is answered in the next frame through
// APIMethodCallback; notifications answer ok with the uids, invites answer ok with the friends
// who don't play, and payments answer unpaid, through JSMethodCallback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

public class OdnoklassnikiWebplayerAPI : MonoBehaviour {
	static JsonObject account;

	static JsonObject Account {
		get {
			if (account == null) account = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stubs", "Odnoklassniki", "account.json")));
			return account;
		}
	}

	protected void LogToConsole(string message) { Debug.Log(message); }

	/// users.getCurrentUser, friends.getAppUsers, friends.get and users.getInfo from the account.
	protected void CallApiMethod(Dictionary<string, string> arguments) {
		JsonNode answer;
		switch (arguments["method"]) {
			case "users.getCurrentUser": answer = Account["user"].DeepClone(); break;
			case "friends.getAppUsers": answer = new JsonObject { ["uids"] = Account["appUsers"].DeepClone() }; break;
			case "friends.get": answer = new JsonArray(((JsonArray)Account["users"]).Select(u => (JsonNode)(string)u["uid"]).ToArray()); break;
			case "users.getInfo":
				string[] uids = arguments["uids"].Split(',');
				answer = new JsonArray(((JsonArray)Account["users"]).Where(u => uids.Contains((string)u["uid"])).Select(u => u.DeepClone()).ToArray());
				break;
			default: answer = new JsonObject { ["error_msg"] = "unknown method" }; break;
		}
		string text = answer.ToJsonString();
		Engine.Later(() => APIMethodCallback(text));
	}

	protected void JSshowNotification(string text, string args, string uids) {
		Debug.Log("OK notification to " + uids + ": " + text);
		string data = string.Join(",", uids.Split(';'));
		Engine.Later(() => JSMethodCallback(new JsonObject { ["method"] = "showNotification", ["result"] = "ok", ["data"] = data }.ToJsonString()));
	}

	protected void JSshowInvite(string text, string args, string uids) {
		Debug.Log("OK invite: " + text);
		string data = string.Join(",", ((JsonArray)Account["users"]).Select(u => (string)u["uid"]).Where(u => !((JsonArray)Account["appUsers"]).Any(a => (string)a == u)));
		Engine.Later(() => JSMethodCallback(new JsonObject { ["method"] = "showInvite", ["result"] = "ok", ["data"] = data }.ToJsonString()));
	}

	protected void JSshowPayment(string name, string description, string code, int price, string options, string attributes, string currency, string callback) {
		Debug.Log("OK payment " + name + " for " + price + ": not paid");
		Engine.Later(() => JSMethodCallback(new JsonObject { ["method"] = "showPayment", ["result"] = "cancel", ["data"] = "null" }.ToJsonString()));
	}

	protected virtual void APIMethodCallback(String param) { }

	protected virtual void JSMethodCallback(String param) { }
}
