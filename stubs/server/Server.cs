// Stand-in for the game's server: not rebuilt, a plain stand-in that lets the game run. It keeps
// each player's state by uid in memory and answers what the game sends, in the shapes the game
// reads: …/php/v1/ini.php by its "do" field, …/levels/…/levelN.php with a block of 30 levels from
// levels.json, and any other path with a blank PNG picture. New players start from the profile of
// data.json; its players are players like the others. A mailbox keeps each message until it is
// taken or answered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Serves loopback HTTP on one background thread, handling each request in turn inside a lock on
/// players, which also guards requests and every profile. Each request is recorded, then routed by
/// its path. An ini.php request is routed to Answer, which picks a branch by its do field, changes
/// the sender's profile and wraps the result as {"response": …}. Profile creates a player on first
/// sight of a uid, and the constructor also builds one for each data.json entry, copying that
/// entry's fields over the default profile. Senders and message receivers get players this way too,
/// so All keeps only those whose soc is set. Stop closes the listener, which makes GetContext throw
/// and Serve return.
/// </summary>
public class GameServer {
	readonly HttpListener listener = new HttpListener();
	readonly JsonObject data;
	readonly JsonArray levels;
	public readonly Dictionary<string, JsonObject> players = new Dictionary<string, JsonObject>();
	/// Each request's path and do field, in order.
	public readonly List<string> requests = new List<string>();
	public TextWriter log = Console.Out;

	public static GameServer Start(int port) {
		GameServer s = new GameServer(port);
		new Thread(s.Serve) { IsBackground = true }.Start();
		return s;
	}

	GameServer(int port) {
		data = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
		levels = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "levels.json")));
		foreach (JsonObject f in ((JsonArray)data["players"]).Cast<JsonObject>()) {
			JsonObject p = Profile((string)f["uid"]);
			foreach (KeyValuePair<string, JsonNode> kv in f) p[kv.Key] = kv.Value.DeepClone();
		}
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
	}

	public void Stop() { listener.Close(); }

	void Serve() {
		while (listener.IsListening) {
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch (Exception) { return; }
			byte[] body;
			string type = "application/json";
			lock (players) {
				Dictionary<string, string> form = Form(c.Request);
				string path = c.Request.Url.AbsolutePath;
				string what = form.ContainsKey("do") ? path + " do=" + form["do"] : path;
				requests.Add(what);
				log.WriteLine("server: " + what);
				Match level = Regex.Match(path, @"/levels/.*level(\d+)\.php$");
				if (path.EndsWith("/ini.php")) body = Encoding.UTF8.GetBytes(Answer(form).ToJsonString());
				else if (level.Success) body = Encoding.UTF8.GetBytes(Block().ToJsonString());
				else { body = UnityEngine.Png.Blank(64, 64); type = "image/png"; }
			}
			c.Response.ContentType = type;
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	static Dictionary<string, string> Form(HttpListenerRequest r) {
		Dictionary<string, string> form = new Dictionary<string, string>();
		if (!r.HasEntityBody) return form;
		string text = new StreamReader(r.InputStream, Encoding.UTF8).ReadToEnd();
		if ((r.ContentType ?? "").StartsWith("multipart/")) {
			foreach (Match m in Regex.Matches(text, "name=\"?([^\";\r\n]+)\"?\r\n(?:Content-Type: text/plain; charset=utf-8\r\n)?\r\n(.*?)\r\n--", RegexOptions.Singleline)) form[m.Groups[1].Value] = m.Groups[2].Value;
			return form;
		}
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split('=', 2);
			form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return form;
	}

	/// 30 levels: the data file's levels repeated as needed.
	JsonArray Block() {
		JsonArray block = new JsonArray();
		for (int i = 0; i < 30; i++) block.Add(levels[i % levels.Count].DeepClone());
		return block;
	}

	static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	static string Get(Dictionary<string, string> form, string key) { return form.TryGetValue(key, out string v) ? v : ""; }
	static int Int(Dictionary<string, string> form, string key) { return int.Parse(Get(form, key)); }

	public JsonObject Profile(string uid) {
		if (!players.TryGetValue(uid, out JsonObject p)) {
			p = (JsonObject)data["profile"].DeepClone();
			p["uid"] = uid;
			p["messages"] = new JsonArray();
			p["timer"] = Now();
			players[uid] = p;
		}
		return p;
	}

	JsonObject Answer(Dictionary<string, string> form) {
		string what = Get(form, "do");
		string uid = Get(form, "uid");
		JsonObject p = uid == "" ? null : Profile(uid);
		switch (what) {
			case "ini": return Ini(p, form);
			case "reload":
				return Response(new JsonObject { ["information"] = new JsonObject { ["mony"] = (int)p["mony"], ["flag"] = (int)p["flag"], ["upTimeInt"] = UpTime(p) } });
			case "exit":
				foreach (string k in new[] { "level", "mony", "flag" }) if (form.ContainsKey(k)) p[k] = Int(form, k);
				p["flagmap"] = Get(form, "flagmap").TrimEnd(';');
				p["kubmap"] = Get(form, "kubmap").TrimEnd(';');
				break;
			case "level":
				// Asked for a level below the one held: the player went on on another device.
				bool other = Int(form, "level") < (int)p["level"];
				if (!other) {
					p["level"] = Int(form, "level"); p["mony"] = Int(form, "mony"); p["flag"] = Int(form, "flag");
					p["flagmap"] = ""; p["kubmap"] = "";
				}
				JsonObject info = Information(p);
				info["game_other_device"] = other;
				return Response(new JsonObject { ["information"] = info, ["sunduk"] = p["sunduk"].DeepClone() });
			case "timer": p["timer"] = long.Parse(Get(form, "timeForUpFlag")); break;
			case "timerUP": p["flag"] = Math.Min((int)p["flag"] + 5, (int)p["maxFlag"]); p["timer"] = Now(); break;
			case "helpcount": p["helpCount"] = Int(form, "count"); break;
			case "sound_server": p["sound"] = Int(form, "sound"); break;
			case "localization": p["systemLanguage"] = Get(form, "localeACTIV"); break;
			case "top": return Response(new JsonObject { ["topAll"] = Top(uid, null) });
			case "topFR": return Response(new JsonObject { ["topAll"] = Top(uid, Get(form, "uidFR").Split(',')) });
			case "mail_send": Take(p, form, "send"); p["flag"] = Int(form, "pins"); break;
			case "mail_ask": Take(p, form, "ask"); Send(form, "send"); break;
			case "ask_pins": Send(form, "ask"); break;
			case "remove_add": p["removeADS"] = 1; break;
			case "10_max_pins_shop": p["maxFlag"] = (int)p["maxFlag"] + 10; break;
		}
		return Response("ok");
	}

	static JsonObject Response(JsonNode r) { return new JsonObject { ["response"] = r }; }

	int UpTime(JsonObject p) {
		return (int)Math.Max(0, 600 - (Now() - (long)p["timer"]));
	}

	JsonObject Information(JsonObject p) {
		JsonObject info = (JsonObject)data["information"].DeepClone();
		foreach (string k in new[] { "removeADS", "flagmap", "kubmap", "flag", "mony", "level", "maxFlag", "systemLanguage", "sound", "helpCount" }) info[k] = p[k].DeepClone();
		info["upTimeInt"] = UpTime(p);
		return info;
	}

	/// A day's first ini gives the day bonus, counting days in a row from 1 to 5.
	JsonObject Ini(JsonObject p, Dictionary<string, string> form) {
		foreach (string k in new[] { "name", "first_name", "picture", "soc" }) p[k] = Get(form, k);
		if ((string)p["systemLanguage"] == "") p["systemLanguage"] = Get(form, "locale");
		string today = Get(form, "data"), yesterday = Get(form, "data2");
		bool bonus = (string)p["lastDay"] != today;
		if (bonus) {
			p["day"] = (string)p["lastDay"] == yesterday ? (int)p["day"] % 5 + 1 : 1;
			p["lastDay"] = today;
		}
		string[] friends = Get(form, "fr_str").Split(',');
		JsonArray known = new JsonArray();
		foreach (JsonObject f in All().Where(f => friends.Contains((string)f["uid"]))) {
			known.Add(new JsonObject { ["uid"] = (string)f["uid"], ["name"] = (string)f["name"], ["level"] = f["level"].ToString(), ["photo"] = (string)f["picture"] });
		}
		JsonObject r = new JsonObject {
			["information"] = Information(p),
			["friends"] = known,
			["sunduk"] = p["sunduk"].DeepClone(),
			["dayBonus"] = new JsonObject { ["isDayBonus"] = bonus, ["dayBonus"] = (int)p["day"] },
		};
		JsonArray messages = (JsonArray)p["messages"];
		if (messages.Count > 0) r["messages_pins"] = messages.DeepClone();
		return Response(r);
	}

	/// The players who started: a uid that only received a message is not one.
	IEnumerable<JsonObject> All() {
		return players.Values.Where(p => (string)p["soc"] != "");
	}

	/// The players by level, the asking one marked true in uid.
	JsonArray Top(string uid, string[] only) {
		JsonArray top = new JsonArray();
		foreach (JsonObject f in All().Where(f => only == null || only.Contains((string)f["uid"])).OrderByDescending(f => (int)f["level"]).Take(100)) {
			top.Add(new JsonObject { ["name"] = (string)f["name"], ["level"] = (int)f["level"], ["photo"] = (string)f["picture"], ["uid"] = (string)f["uid"] == uid });
		}
		return top;
	}

	/// What a player sends turns up in the receivers' messages_pins.
	void Send(Dictionary<string, string> form, string vid) {
		JsonObject from = Profile(Get(form, "uid"));
		foreach (string to in Get(form, "uids").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
			((JsonArray)Profile(to)["messages"]).Add(new JsonObject {
				["uid"] = Get(form, "uid"), ["name"] = Get(form, "name") != "" ? Get(form, "name") : (string)from["name"],
				["photo"] = Get(form, "photo") != "" ? Get(form, "photo") : (string)from["picture"], ["vid"] = vid, ["status"] = "no" });
		}
	}

	/// The messages of that kind from those senders leave the player's mailbox.
	void Take(JsonObject p, Dictionary<string, string> form, string vid) {
		string[] from = Get(form, "uids").Split(',');
		JsonArray messages = (JsonArray)p["messages"];
		foreach (JsonNode m in messages.Where(m => (string)m["vid"] == vid && from.Contains((string)m["uid"])).ToList()) messages.Remove(m);
	}

	public static void Main(string[] args) {
		Start(int.Parse(args[0]));
		Console.WriteLine("server: listening on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}
}
