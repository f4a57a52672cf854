/*
 * Covers the social side of the game: log-in, the mailbox, the rating, asking friends for flags,
 * sharing and invites. Each test seeds profiles on the in-process server through the Session
 * profile callback, drives the game with command lines, then checks scene objects by path, the
 * static user info, and the server's recorded requests and stored profiles. Message builds the
 * mailbox entries that seed those profiles. LoggedIn gives a session that is already on the map
 * and logged in. The server and statics are shared process state, so the tests depend on the
 * assembly-wide setting that runs them one at a time.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Text.Json.Nodes;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class SocialTests {

	/// <summary>
	/// Builds one mailbox entry for a profile's messages array. In these tests vid "send" is a gift
	/// and "ask" is a request for flags. Status "ok" marks an entry already answered, which the
	/// mail shows with a check mark and no checkbox.
	/// </summary>
	static JsonObject Message(string uid, string name, string vid, string status) {
		return new JsonObject { ["uid"] = uid, ["name"] = name, ["photo"] = "https://avatars.example/p/" + uid + ".png", ["vid"] = vid, ["status"] = status };
	}

	/// <summary>
	/// The 0.2 s wait after FBl gives the log-in and its server round trip time to finish before
	/// the test's own steps run.
	/// </summary>
	static Session LoggedIn(System.Action<JsonObject> profile = null) {
		Session s = new Session(profile: profile);
		s.Run("wait 2", "send DayBonus okBT", "send StartLocation FBl", "wait 0.2");
		return s;
	}

	[Fact]
	public void LogInHidesTheButtonsAndShowsTheMail() {
		// Two open messages, so the mail badge on the map must read 2 once the log-in has loaded
		// them.
		using (Session s = new Session(profile: p => p["messages"] = new JsonArray(Message("900001", "Anna Field", "send", "no"), Message("900002", "Boris Lake", "ask", "no")))) {
			s.Run("wait 2", "send DayBonus okBT");
			Assert.True(s.Active("StartLocation/ButtonFB") && s.Active("StartLocation/ButtonHELP"));
			s.Run("send StartLocation FBl");
			// The wait window is checked right after FBl and before any wait, while the log-in is
			// still pending; 0.2 s later it must be gone.
			Assert.Equal("Please wait…", s.Text("miniWind/tittle"));
			s.Run("wait 0.2");
			Assert.False(s.Active("miniWind"));
			Assert.False(s.Active("StartLocation/ButtonFB") || s.Active("StartLocation/ButtonHELP"));
			Assert.Equal("2", s.Text("StartLocation/ButtonMAIL/moyak/tx"));
			Assert.Equal("100200300", statics.userInfo.idParent);
			Assert.Equal("Dana Stone", statics.userInfo.fulName);
			Assert.Equal(new[] { "700001", "Eva Brook", "https://graph.example/700001/picture.png" }, new[] { statics.userInfo.all_friends[2, 0], statics.userInfo.all_friends[2, 1], statics.userInfo.all_friends[2, 2] });
			// The expected string is the device's own uid followed by the two senders' uids, in
			// message order and joined by commas.
			Assert.Equal("device-0001,900001,900002", statics.userInfo.fr_str_uid);
		}
	}

	[Fact]
	public void CancelledLogInKeepsTheLogInButtons() {
		using (Session s = new Session()) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation nizHELP", "send helpConnectFB fbconnect");
			// The flag is set after fbconnect and before the wait, so the log-in still in progress
			// comes back cancelled.
			FB.nextLoginCancelled = true;
			s.Run("wait 0.2");
			Assert.False(s.Active("miniWind"));
			Assert.True(s.Active("helpConnectFB") && s.Active("helpConnectFB/ButtonGo"));
			Assert.Equal("", statics.userInfo.idParent);

			// This second attempt runs without the cancel flag, so it logs in and both the help
			// window and the map's FB button go away.
			s.Run("send helpConnectFB exit", "send StartLocation nizHELP", "send helpConnectFB fbconnect", "wait 0.2");
			Assert.False(s.Active("helpConnectFB") || s.Active("StartLocation/ButtonFB"));
		}
	}

	[Fact]
	public void ClosingTheHelpWindowWithoutLogInKeepsTheLogInButtons() {
		using (Session s = new Session()) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation nizHELP", "send helpConnectFB exit");
			Assert.True(s.Active("StartLocation/ButtonFB") && s.Active("StartLocation/ButtonHELP"));
		}
	}

	[Fact]
	public void OptionsLogIn() {
		using (Session s = new Session()) {
			// The 0.1 s wait lets the options window open before onFB is sent to it.
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation upMENU", "wait 0.1", "send option onFB", "wait 0.2");
			Assert.False(s.Active("option/ButtonFB"));
			Assert.Equal("100200300", statics.userInfo.idParent);
		}
	}

	[Fact]
	public void RatingListsTheTopAndTheFriendsTop() {
		using (Session s = new Session()) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation reating", "wait 0.2");
			// Rows are the content's children in display order. With four rows, rows[3] is the
			// player's own row, marked by for_reat_you in place of the rank-4 mark.
			Transform[] rows = GameObject.Find("reating/area/content").transform.Cast<Transform>().ToArray();
			Assert.Equal(4, rows.Length);
			Assert.Equal("Anna Field", rows[0].Find("nameTX").GetComponent<tk2dTextMesh>().text);
			Assert.Equal("64", rows[0].Find("levelTX").GetComponent<tk2dTextMesh>().text);
			Assert.True(rows[0].Find("for_reat_1").gameObject.activeSelf);
			Assert.True(rows[3].Find("for_reat_you").gameObject.activeSelf && !rows[3].Find("for_reat_4").gameObject.activeSelf);
			// Requests record each fetched path, which shows that both a player photo and the stub
			// picture were asked for.
			Assert.Contains("/p/900001.png", s.server.requests);
			Assert.Contains("/ok/stub_50x50.jpg", s.server.requests);

			// topFR switches the same content to the friends' list, which has three rows; the last
			// one has an empty name.
			s.Run("send reating/area/content topFR", "wait 0.5");
			Assert.Equal("Friends' top", s.Text("reating/tittle"));
			rows = GameObject.Find("reating/area/content").transform.Cast<Transform>().ToArray();
			Assert.Equal(new[] { "Anna Field", "Boris Lake", "" }, rows.Select(r => r.Find("nameTX").GetComponent<tk2dTextMesh>().text));
			s.Run("send reating/area/content exit");
			Assert.False(s.Active("reating"));

			// Switching before a list or its avatars have come, then avatars that fail to load:
			// each row tries its photo and the stub once.
			s.Run("send StartLocation reating", "wait 0.034", "send reating/area/content top100", "wait 0.034", "send reating/area/content topFR");
			// Six matches is three rows times two tries, photo then stub. With the Multiline
			// option, each printed line that begins with "t " counts once.
			s.server.Stop();
			Assert.Equal(6, Regex.Matches(s.Run("wait 1"), "^t ", RegexOptions.Multiline).Count);
			// The last switch, topFR, decides what stays: its three rows remain even though two
			// other lists were requested in between.
			Assert.Equal(3, GameObject.Find("reating/area/content").transform.childCount);
		}
	}

	[Fact]
	public void MailCollectsGiftsAndAnswersAsks() {
		// A gift, an open ask, and an ask already answered (status "ok"). The answered one must
		// show its check mark and no checkbox.
		using (Session s = LoggedIn(p => p["messages"] = new JsonArray(Message("900001", "Anna Field", "send", "no"), Message("900002", "Boris Lake", "ask", "no"), Message("900003", "Carla Hill", "ask", "ok")))) {
			s.Run("send StartLocation mail", "wait 0.1");
			string content = "yourMessages/panel/area/content/";
			Assert.Equal("Anna Field", s.Text(content + "900001/nameTX"));
			Assert.True(s.Active(content + "900001/sendTX") && s.Active(content + "900002/askTX"));
			Assert.True(s.Active(content + "900003/galka") && !s.Active(content + "900003/CheckboxControl"));
			// tittle3 is the empty-mailbox text, as EmptyMailboxInvitesAndCloses shows, so it must
			// stay hidden when there is mail.
			Assert.False(s.Active("yourMessages/tittle3"));

			s.Run("send yourMessages/panel/area/content chek_all");
			Assert.True(s.Active("yourMessages/Check_all/Galka"));
			// The flag count is read before sending, so the check is "one more than before" and
			// not a fixed number.
			int flags = statics.userInfo.flag;
			s.Run("send yourMessages/panel/area/content send", "wait 0.5");
			Assert.Equal(flags + 1, statics.userInfo.flag);
			Assert.Contains("/hotcould/android/php/v1/ini.php do=mail_send", s.server.requests);
			Assert.Contains("/hotcould/android/php/v1/ini.php do=mail_ask", s.server.requests);
			Assert.True(s.Active(content + "900001/galka") && s.Active(content + "900002/galka"));
			// Answering the ask from 900002 leaves a gift entry in that player's own profile on
			// the server.
			Assert.Equal("send", (string)s.server.Profile("900002")["messages"][0]["vid"]);

			s.Run("send yourMessages/panel/area/content exit");
			// Once every message has been handled, closing the mail also hides the badge on the
			// map's mail button.
			Assert.False(s.Active("yourMessages") || s.Active("StartLocation/ButtonMAIL/moyak"));
		}
	}

	[Fact]
	public void AnsweringOneAskLeavesTheOthers() {
		using (Session s = LoggedIn(p => p["messages"] = new JsonArray(Message("900001", "Anna Field", "ask", "no"), Message("900002", "Boris Lake", "ask", "no")))) {
			string content = "yourMessages/panel/area/content/";
			// Only the first ask is ticked, by setting its toggle control directly, before send.
			s.Run("send StartLocation mail", "wait 0.1", "set " + content + "900001/CheckboxControl tk2dUIToggleControl.IsOn true", "send yourMessages/panel/area/content send", "wait 0.3");
			Assert.True(s.Active(content + "900001/galka") && !s.Active(content + "900002/galka"));
			s.Run("set " + content + "900002/CheckboxControl tk2dUIToggleControl.IsOn true");
			// The second send names only the newly ticked uid in the app request.
			Assert.Contains("FB app request to 900002", s.Run("send yourMessages/panel/area/content send", "wait 0.3"));
		}
	}

	[Fact]
	public void SamplePlayerAsksWithHerNameAndStandsOnceInTheTop() {
		using (Session s = new Session()) {
			// Post plays another player asking this device for flags, with an empty name and
			// photo. After Restart the mail must show the sender's name and fetch her photo using
			// what the server already holds for her.
			s.Post("do=ask_pins&uid=900001&uids=device-0001,700001&name=&photo=");
			s.Restart();
			s.Run("wait 2", "send StartLocation mail", "wait 0.2");
			Assert.Equal("Anna Field", s.Text("yourMessages/panel/area/content/900001/nameTX"));
			Assert.Contains("/p/900001.png", s.server.requests);
			s.Run("send yourMessages/panel/area/content exit", "send StartLocation reating", "wait 0.2");
			// The sender appears once in the rating even though she also asked, and the player's
			// own unnamed row comes last.
			Assert.Equal(new[] { "Anna Field", "Boris Lake", "Carla Hill", "" }, GameObject.Find("reating/area/content").transform.Cast<Transform>().Select(r => r.Find("nameTX").GetComponent<tk2dTextMesh>().text));
		}
	}

	[Fact]
	public void MailboxKeepsMessagesUntilTakenOrAnswered() {
		// On WEB with FB the player is known by the FB id, so the profile is seeded under that uid
		// and not the device id.
		using (Session s = new Session("WEB", "FB", profile: p => p["messages"] = new JsonArray(Message("900001", "Anna Field", "ask", "no"), Message("900002", "Boris Lake", "send", "no")), uid: "100200300")) {
			s.Run("wait 2", "send DayBonus okBT");
			// The restart reads the mailbox again, which shows the messages stayed on the server
			// after the first start.
			s.Restart("WEB", "FB");
			s.Run("wait 2");
			Assert.Equal("2", s.Text("StartLocation/ButtonMAIL/moyak/tx"));
			s.Run("send StartLocation mail", "wait 0.2", "send yourMessages/panel/area/content chek_all", "send yourMessages/panel/area/content send", "wait 0.5");
			// Ticking all and sending empties this player's mailbox, and the server's flag count
			// then matches the game's.
			Assert.Empty((JsonArray)s.server.Profile("100200300")["messages"]);
			Assert.Equal(statics.userInfo.flag, (int)s.server.Profile("100200300")["flag"]);
			// Taking a gift sends nothing back to its giver, while answering the ask leaves a gift
			// in the asker's mailbox that carries this player's uid and name.
			Assert.Empty((JsonArray)s.server.Profile("900002")["messages"]);
			JsonNode gift = s.server.Profile("900001")["messages"][0];
			Assert.Equal(new[] { "send", "100200300", "Dana Stone" }, new[] { (string)gift["vid"], (string)gift["uid"], (string)gift["name"] });
		}
	}

	[Fact]
	public void EmptyMailboxInvitesAndCloses() {
		using (Session s = new Session()) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation mail", "wait 0.1");
			Assert.True(s.Active("yourMessages/tittle3") && s.Active("yourMessages/ButtonFR"));
			// invate_fr sends one app request to both friend uids, joined by commas.
			Assert.Contains("FB app request to 700001,700002", s.Run("send yourMessages/panel/area/content invate_fr", "wait 0.3"));
			s.Run("send yourMessages/Close_bt exit");
			Assert.False(s.Active("yourMessages"));
		}
	}

	[Fact]
	public void AskFriendsForFlagsFindsAndAsks() {
		using (Session s = LoggedIn()) {
			// openBankPoints followed by askResponse true replaces the bank with the ask window,
			// which lists four friends.
			s.Run("send StartLocation newGame", "wait 1", "send helpWind button", "send gameMC/coreGame openBankPoints", "send bank askResponse true", "wait 0.1");
			Assert.False(s.Active("bank"));
			Assert.Equal(4, GameObject.Find("askPins/area/content").transform.childCount);
			// The search text is written straight into the input's text mesh. The lower-case "eva"
			// still narrows the list to the single matching friend.
			s.Run("set askPins/search/coresearch/inputtext tk2dTextMesh.text eva", "send askPins/area/content search_fr", "wait 0.1");
			Transform[] rows = GameObject.Find("askPins/area/content").transform.Cast<Transform>().ToArray();
			Assert.Equal(new[] { "700001" }, rows.Select(r => r.name));
			Assert.Equal("Eva Brook", rows[0].Find("nameTX").GetComponent<tk2dTextMesh>().text);

			// Asking the found friend stores an ask in that friend's profile on the server, closes
			// the ask window and brings the bank back.
			s.Run("send askPins/area/content check_all", "send askPins/area/content send_post_fb", "wait 0.3");
			Assert.Contains("/hotcould/android/php/v1/ini.php do=ask_pins", s.server.requests);
			Assert.Equal("ask", (string)s.server.Profile("700001")["messages"][0]["vid"]);
			Assert.False(s.Active("askPins"));
			Assert.Equal("Buy flags", s.Text("bank/tittle"));
		}
	}

	[Fact]
	public void PhotoSharesPostThroughTheLogIn() {
		using (Session s = LoggedIn()) {
			s.Run("send StartLocation newGame", "wait 1", "send helpWind button");
			// askBT posts the riddle as a photo and reports ingame_ok_fb to the server.
			Assert.Contains("FB photo post: Help me find the answer: Where does the sun rise?", s.Run("send gameMC/coreGame askBT", "wait 0.3"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=ingame_ok_fb", s.server.requests);
			Assert.False(s.Active("miniWind"));

			// Picture point (130, 110) passes level 1, as the level-complete share that follows
			// shows.
			s.Plant(130, 110);
			Assert.Contains("FB photo post: I have passed level 1 in the picture riddle!", s.Run("send LevelComp share", "wait 0.3"));
			Assert.False(s.Active("LevelComp/ButtonShare"));

			s.Run("send CrossAndSoc fbFirst", "send FirstFB share", "wait 0.3");
			Assert.Contains("/hotcould/android/php/v1/ini.php do=firstfb_ok_fb", s.server.requests);
			s.Run("send FirstFB claim");
			Assert.False(s.Active("FirstFB"));
			// The balance starts at 100 coins, as StartTests shows, so 150 means the first-share
			// claim added 50.
			Assert.Equal(150, statics.userInfo.money);

			s.Run("send CrossAndSoc f_successOkFB", "send successOkFB okbt");
			Assert.False(s.Active("successOkFB"));

			// Without its picture, nothing is posted.
			s.Run("send CrossAndSoc fbFirst");
			// Once the server is stopped the share picture cannot be fetched, so no post is
			// printed.
			s.server.Stop();
			Assert.DoesNotContain("FB photo post", s.Run("send FirstFB share", "wait 0.3"));
		}
	}

	[Fact]
	public void SendPinsWindowOpensEveryFewLevelsAndCloses() {
		// Seeding level 4 means that passing the level and pressing next lands on the step where
		// sendPins opens.
		using (Session s = LoggedIn(p => p["level"] = 4)) {
			s.Run("send StartLocation newGame", "wait 1");
			s.Plant(130, 110);
			s.Run("send LevelComp nextBt", "wait 0.5");
			Assert.True(s.Active("sendPins"));
			s.Run("send sendPins exit");
			Assert.False(s.Active("sendPins"));
		}
	}

	[Fact]
	public void OptionsInviteFriends() {
		using (Session s = new Session()) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation upMENU", "wait 0.1");
			// The options invite sends one app request to both friend uids, with the invite text
			// after the colon.
			Assert.Contains("FB app request to 700001,700002: Come and solve picture riddles with me!", s.Run("send option INVAITE", "wait 0.3"));
			Assert.False(s.Active("option/ButtonFB"));
		}
	}
}
