/*
 * Runs the game as a web build on the OK and FB branches. The tests check who the user becomes,
 * the friends lists, prices and payments, which fail under the stubs, notifications, and how
 * rating, options and sharing differ from the phone. They also check planting by a single click,
 * the shorter help, and the hover cursor.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class WebTests {

	[Fact]
	public void OkStartsAsItsUserWithFriendsWhoDoNotPlay() {
		using (Session s = new Session("WEB", "OK")) {
			s.Run("wait 2");
			Assert.Equal("500100", statics.userInfo.id);
			Assert.Equal("Ivan", statics.userInfo.first_name);
			// Friends who do not play come with the stub picture as their photo.
			Assert.Equal(new[] { "500201", "Olga Sand", "https://static.example/ok/stub_50x50.jpg" }, new[] { statics.userInfo.no_app_friends[0, 0], statics.userInfo.no_app_friends[0, 1], statics.userInfo.no_app_friends[0, 2] });
			Assert.Equal("Anna Field", statics.userInfo.app_friends[0, 1]);
			JsonObject p = s.server.Profile("500100");
			Assert.Equal("OK", (string)p["soc"]);
			// The profile saved on the server holds the OK user's surname as its name.
			Assert.Equal("Petrov", (string)p["name"]);
			Assert.True(s.Active("StartLocation/ButtonOK"));
			Assert.False(s.Active("StartLocation/ButtonFB"));
		}
	}

	[Fact]
	public void OkPricesPaymentsAndNotifications() {
		using (Session s = new Session("WEB", "OK")) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 1", "send helpWind button");
			// On OK the next-level price is shown in OK's own currency.
			Assert.Equal("15 ОК", s.Text("gameMC/ButtonNextLevel/tx"));
			Assert.Contains("OK payment 150 флажков for 15: not paid", s.Run("send gameMC/coreGame openBankPoints", "send bank buyPoints1", "wait 0.1"));
			Assert.Equal("Flags not bought", s.Text("miniWind/tittle"));

			s.Run("send miniWind bt", "send bank askResponse true", "wait 0.1", "send askPins/area/content check_all");
			// OK notifications list their uids separated by semicolons, while FB app requests use
			// commas.
			Assert.Contains("OK notification to 900001;500201;500202", s.Run("send askPins/area/content send_post_fb", "wait 0.2"));
			Assert.Equal("ask", (string)s.server.Profile("500202")["messages"][0]["vid"]);
		}
	}

	[Fact]
	public void OkRatingAndOptionsTakeTheirBranches() {
		using (Session s = new Session("WEB", "OK")) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation reating", "wait 0.2");
			Assert.False(s.Active("reating/RadioButtonGroup/RadioButton1/RadioBtn/Graphics/Check/Sprite"));
			s.Run("send reating/area/content exit", "send StartLocation upMENU", "wait 0.1");
			Assert.False(s.Active("option/ButtonRate"));
			Assert.True(s.Active("option/ButtonINVAITE"));
			Assert.Contains("OK invite", s.Run("send option INVAITE"));

			string invited = null;
			// Calls invaite_frends directly. After 0.1 s the callback has received True and both
			// friend uids joined by a comma.
			GameObject.Find("/mainCore").GetComponent<apiScript>().invaite_frends((resp, uids) => invited = resp + " " + uids, "Come");
			s.Run("wait 0.1");
			Assert.Equal("True 500201,500202", invited);
		}
	}

	[Fact]
	public void OkShareWithoutFbLogInFails() {
		using (Session s = new Session("WEB", "OK")) {
			s.Level();
			// Without an FB log-in, askBT posts nothing and the server gets ingame_error_fb.
			Assert.DoesNotContain("FB photo post", s.Run("send gameMC/coreGame askBT", "wait 0.3"));
			Assert.Contains(s.server.requests, r => r.EndsWith("do=ingame_error_fb"));
		}
	}

	[Fact]
	public void FbWebStartsAsTheFbUserAndPaymentsFail() {
		using (Session s = new Session("WEB", "FB")) {
			s.Run("wait 2");
			Assert.Equal("100200300", statics.userInfo.id);
			Assert.Equal("FB", (string)s.server.Profile("100200300")["soc"]);
			s.Run("send DayBonus okBT", "send StartLocation newGame", "wait 1", "send helpWind button");
			// The FB web price is in dollars, and both the flag purchase and the ad removal end in
			// a failure window.
			Assert.Equal("$0.99", s.Text("gameMC/ButtonNextLevel/tx"));
			s.Run("send gameMC/coreGame openBankPoints", "send bank buyPoints2", "wait 0.1");
			Assert.Equal("Flags not bought", s.Text("miniWind/tittle"));
			s.Run("send miniWind bt", "send bank selectCoins", "send bank ads", "wait 0.1");
			Assert.Equal("Ads not removed", s.Text("miniWind/tittle"));
		}
	}

	[Fact]
	public void WebClickPlantsAtOnce() {
		using (Session s = new Session("WEB", "OK")) {
			s.Level();
			// On the web, one click at this raw position plants a flag at once: 40 flags after the
			// bonus drop to 39, and no OK button appears.
			s.Run("mouse 483 -442", "send gameMC/holst_collaider OnMouseUp");
			Assert.Equal("39", s.Text("gameMC/flag_mc/TextMesh"));
			Assert.False(s.Active("gameMC/ButtonOK"));
		}
	}

	[Fact]
	public void WebHelpSkipsTheDicePages() {
		using (Session s = new Session("WEB", "OK")) {
			// Two presses of the help button from the map's help reach the closing page.
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation upHELP", "send helpWind button", "send helpWind button");
			Assert.Equal("Good luck!", s.Text("helpWind/levelOkTx"));
		}
		// With level 10 seeded under the OK uid, starting a level shows no help window.
		using (Session s = new Session("WEB", "OK", profile: p => p["level"] = 10, uid: "500100")) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 1");
			Assert.False(s.Active("helpWind"));
		}
	}

	[Fact]
	public void HoverCursorOnlyWhilePlantingIsOpen() {
		using (Session s = new Session("WEB", "OK")) {
			s.Level();
			s.Run("send gameMC/holst_collaider OnMouseOver");
			Assert.Equal("cursor", Cursor.current.name);
			s.Run("send gameMC/ParentObject/holst OnMouseExit", "send gameMC/ParentObject/holst OnMouseOver");
			Assert.Equal("cursor", Cursor.current.name);
			// After kubikBT and a wait, hovering the picture no longer sets the cursor.
			s.Run("send gameMC/coreGame kubikBT", "wait 2", "send gameMC/holst_collaider OnMouseOver");
			Assert.Null(Cursor.current);
			s.Run("send gameMC/ParentObject/holst OnMouseOver");
			Assert.Null(Cursor.current);
		}
	}
}
