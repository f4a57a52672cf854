// The start: does the engine player's part and no more. It loads the main scene and runs frames,
// taking typed commands that stand for touches and keys, one a line, and prints what the game logs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player {
	readonly TextWriter output;
	public bool ended;

	public Player(TextWriter output) { this.output = output; }

	/// Sets the build switch the code already has, then loads the main scene.
	public void Start(string devise = "ANDROID", string soc = "FB") {
		Engine.output = output;
		Engine.Reset();
		statics.userOptions.DEVISE = devise;
		statics.userOptions.soc = soc;
		Engine.LoadScene("Main");
		Engine.EndOfFrame();
	}

	/// Runs one command; false once the player has ended.
	public bool Run(string line) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || ended) return !ended;
		switch (w[0]) {
			case "send":
				GameObject target = GameObject.Find(w[1]);
				if (target == null) { output.WriteLine("no object " + w[1]); break; }
				target.SendMessage(w[2], w.Length > 3 ? Argument(string.Join(" ", w.Skip(3))) : null);
				Engine.EndOfFrame();
				break;
			case "set":
				Set(w[1], w[2], string.Join(" ", w.Skip(3)));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(w[1]) * 30); i > 0 && !Application.quitRequested; i--) Engine.Frame();
				break;
			case "show":
				Show(w[1]);
				break;
			case "pause":
			case "resume":
				Engine.Broadcast("OnApplicationPause", w[0] == "pause");
				Engine.EndOfFrame();
				break;
			case "quit":
				Quit();
				break;
			default:
				output.WriteLine("unknown command " + w[0]);
				break;
		}
		if (Application.quitRequested) Quit();
		return !ended;
	}

	public void Quit() {
		if (ended) return;
		ended = true;
		Engine.Broadcast("OnApplicationQuit");
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// A number, true/false, @PATH (that object) or text.
	static object Argument(string s) {
		if (s.StartsWith("@")) return GameObject.Find(s.Substring(1));
		if (s == "true" || s == "false") return s == "true";
		if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
		return s;
	}

	/// Sets a field or property of a component, as a tap on a toggle or typing into a field does.
	void Set(string path, string member, string value) {
		GameObject g = GameObject.Find(path);
		if (g == null) { output.WriteLine("no object " + path); return; }
		int dot = member.LastIndexOf('.');
		string typeName = member.Substring(0, dot), name = member.Substring(dot + 1);
		Component c = g.components.FirstOrDefault(k => k.GetType().Name == typeName || k.GetType().FullName == typeName);
		if (c == null) { output.WriteLine("no component " + typeName + " on " + path); return; }
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo f = c.GetType().GetField(name, all);
		PropertyInfo p = c.GetType().GetProperty(name, all);
		Type type = f != null ? f.FieldType : p.PropertyType;
		object v = Engine.Convert(Argument(value), type);
		if (type == typeof(string)) v = value;
		if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
		Engine.EndOfFrame();
	}

	void Show(string path) {
		GameObject g = GameObject.Find(path);
		if (g == null) { output.WriteLine("no object " + path); return; }
		Show(g, path.TrimStart('/'));
	}

	void Show(GameObject g, string path) {
		string line = path;
		if (!g.activeInHierarchy) line += " inactive";
		if (g.Find(typeof(tk2dTextMesh)) is tk2dTextMesh t) line += " text=\"" + t.text + "\"";
		output.WriteLine(line);
		foreach (Transform c in g.transform.children.ToArray()) Show(c.gameObject, path + "/" + c.gameObject.name);
	}

	public static int Main(string[] args) {
		string devise = "ANDROID", soc = "FB";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--devise") devise = args[i + 1];
			if (args[i] == "--soc") soc = args[i + 1];
		}
		Player player = new Player(Console.Out);
		player.Start(devise, soc);
		string line;
		while (!player.ended && (line = Console.ReadLine()) != null) player.Run(line);
		player.Quit();
		return 0;
	}
}
