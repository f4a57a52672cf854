using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game through the player's own command interpreter, with the server stand-in
/// started in-process on a free loopback port.
/// </summary>
public class Session : IDisposable {
	public GameServer server;
	public Player player;
	readonly StringWriter output = new StringWriter();
	public readonly int port;

	public Session(string devise = "ANDROID", string soc = "FB", bool withServer = true, Action<JsonObject> profile = null, string uid = "device-0001") {
		port = FreePort();
		Environment.SetEnvironmentVariable("GAME_HOST", "http://127.0.0.1:" + port);
		if (withServer) StartServer(profile, uid);
		player = new Player(output);
		player.Start(devise, soc);
	}

	/// Starts the server stand-in; profile sets up this device's player before the game asks.
	public void StartServer(Action<JsonObject> profile = null, string uid = "device-0001") {
		server = GameServer.Start(port);
		server.log = TextWriter.Null;
		if (profile != null) profile(server.Profile(uid));
	}

	static int FreePort() {
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	/// Quits and starts the game again against the same server.
	public void Restart(string devise = "ANDROID", string soc = "FB") {
		player.Quit();
		player = new Player(output);
		player.Start(devise, soc);
	}

	/// From the map to the level screen, past the day's bonus and the first help page.
	public void Level() {
		Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 2");
		if (Active("helpWind")) Run("send helpWind button");
	}

	/// Aims at a point of the picture (in its pixels) and, when the OK button shows, taps it to plant
	/// a flag there.
	public string Plant(float px, float py) {
		float x = -233.9436f - 712.4f + px * 1.02811f * 2.78125f, y = -55.83917f + 472f - py * 2.860606f;
		string printed = Run(FormattableString.Invariant($"mouse {x} {y}"), "send gameMC/holst_collaider OnMouseUp");
		return printed + Run(Active("gameMC/ButtonOK") ? "send gameMC/coreGame popal_mobile" : "", "wait 1.5");
	}

	/// Sends the server what another player's game sends.
	public void Post(string form) {
		using (HttpClient c = new HttpClient()) c.PostAsync("http://127.0.0.1:" + port + "/hotcould/android/php/v1/ini.php", new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Dispose();
	}

	/// Runs the commands and gives what they printed.
	public string Run(params string[] lines) {
		int at = output.GetStringBuilder().Length;
		foreach (string line in lines) player.Run(line);
		return output.GetStringBuilder().ToString().Substring(at);
	}

	public string Log { get { return output.ToString(); } }

	/// The text mesh's text of the object at that path.
	public string Text(string path) {
		GameObject g = GameObject.Find(path);
		Assert.True(g != null, "no object " + path);
		return g.GetComponent<tk2dTextMesh>().text;
	}

	public bool Active(string path) {
		GameObject g = GameObject.Find(path);
		return g != null;
	}

	public void Dispose() {
		player.Quit();
		Assert.True(Engine.exceptions == 0, Log);
		if (server != null) server.Stop();
	}
}
