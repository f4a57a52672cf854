using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>
	/// The crab shows closeness through the animator frame set with `SetFrame`: frame 0 for a far
	/// flag, frame 3 for a near one.
	/// </summary>
	static int KrabFrame() { return GameObject.Find("gameMC/krab").GetComponent<tk2dSpriteAnimator>().frame; }

	[Fact]
	public void AimThenPlant_FarAndNearFlagsTellDifferentCloseness() {
		using (Session s = new Session()) {
			s.Level();
			// A mouse release on the canvas only places the aim and shows the OK button.
			// `popal_mobile` then plants the flag there.
			s.Run("mouse 483 -442", "send gameMC/holst_collaider OnMouseUp");
			Assert.True(s.Active("gameMC/ButtonOK") && s.Active("gameMC/ParentObject/FlagObject/Aim"));
			s.Run("send gameMC/coreGame popal_mobile", "wait 1.5");
			// The flag counter falls from the starting 40 to 39 after one planted flag.
			Assert.Equal("39", s.Text("gameMC/flag_mc/TextMesh"));
			Assert.Equal(0, KrabFrame());
			// The crab picks among several phrases for each closeness band, so either phrase is
			// accepted.
			Assert.Contains(s.Text("gameMC/krabBablText"), new[] { "Freezing cold!", "Ice cold, try elsewhere!" });

			s.Plant(200, 110);
			Assert.Equal(3, KrabFrame());
			Assert.Contains(s.Text("gameMC/krabBablText"), new[] { "Hot!", "Very close now!" });
			Assert.False(s.Active("LevelComp"));
		}
	}

	[Fact]
	public void CrabDoesNotRepeatItsWordsInABand() {
		using (Session s = new Session()) {
			s.Level();
			s.Plant(500, 300);
			string first = s.Text("gameMC/krabBablText");
			s.Plant(520, 310);
			// A second flag in the same band must get a different phrase from the first.
			Assert.NotEqual(first, s.Text("gameMC/krabBablText"));
		}
	}

	[Fact]
	public void FlagOnTheAnswerWinsAndNextOpensTheNextLevel() {
		using (Session s = new Session()) {
			s.Level();
			s.Plant(130, 110);
			Assert.Equal("In the east, top left.", s.Text("LevelComp/levelOkTxArray"));
			Assert.True(s.Active("LevelComp/ButtonShare"));

			s.Run("send LevelComp nextBt", "wait 1");
			Assert.False(s.Active("LevelComp"));
			Assert.Equal("Where does the cat sleep?", s.Text("gameMC/zagadka_text"));
			// Winning saves the next level to the server profile.
			Assert.Equal(2, (int)s.server.Profile("device-0001")["level"]);
		}
	}

	[Fact]
	public void PictureThatFailsLeavesTheLoadingOneUntilTheLevelOpensAgain() {
		using (Session s = new Session()) {
			s.Run("wait 2", "send DayBonus okBT");
			// With the server stopped, the level picture request fails, and the canvas keeps the
			// loading texture from `tk2dSpriteFromTexture`.
			s.server.Stop();
			s.Run("send StartLocation newGame", "wait 1");
			GameObject holst = GameObject.Find("gameMC/ParentObject/holst");
			Assert.Equal(holst.GetComponent<tk2dSpriteFromTexture>().texture, holst.GetComponent<Renderer>().material.mainTexture);

			s.StartServer();
			s.Run("send helpWind button", "send gameMC/coreGame exitGame", "send StartLocation newGame", "wait 1");
			Assert.Equal(64, holst.GetComponent<Renderer>().material.mainTexture.width);
		}
	}

	[Fact]
	public void LaterLevelOnAnotherDeviceOpensItsWindowAndThatLevel() {
		using (Session s = new Session()) {
			s.Level();
			s.Plant(130, 110);
			// Raising the server's level before `nextBt` stands for progress made on another
			// device, which opens the notOneDeviseFB window and goes to that level.
			s.server.Profile("device-0001")["level"] = 3;
			s.Run("send LevelComp nextBt", "wait 1");
			Assert.True(s.Active("notOneDeviseFB"));
			s.Run("send notOneDeviseFB closeBt", "wait 1");
			Assert.False(s.Active("notOneDeviseFB"));
			Assert.Equal("Where is the bird?", s.Text("gameMC/zagadka_text"));
			Assert.Equal(3, (int)s.server.Profile("device-0001")["level"]);
		}
	}

	[Fact]
	public void LeavingKeepsThePlantedFlagsForTheNextStart() {
		using (Session s = new Session()) {
			s.Level();
			s.Plant(500, 300);
			s.Run("send gameMC/coreGame exitGame");
			Assert.True(s.Active("StartLocation/ButtonOK"));
			Assert.False(s.Active("gameMC"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=exit", s.server.requests);

			s.Restart();
			s.Run("wait 2", "send StartLocation newGame", "wait 2");
			GameObject flags = GameObject.Find("gameMC/ParentObject/FlagObject");
			Transform planted = flags.transform.Cast<Transform>().Single(t => t.name == "mega_flag");
			// This is the expected world x of the flag planted at screen x 500. It is compared to
			// one decimal place because floats are used.
			float x = -233.9436f - 712.4f + 500 * 1.02811f * 2.78125f;
			Assert.Equal(x, planted.Find("flags_mc").position.x, 1);
		}
	}

	[Fact]
	public void DiceTakesCoinsAndItsHintFlagsPlant() {
		using (Session s = new Session()) {
			s.Level();
			s.Run("send gameMC/coreGame kubikBT");
			// A dice throw costs 40 coins, so 100 becomes "60".
			Assert.Equal("60", s.Text("gameMC/money_mc/TextMesh"));
			Assert.True(s.Active("gameMC/coreGame/KubikAnimMc(Clone)"));
			s.Run("wait 2");
			Assert.False(s.Active("gameMC/coreGame/KubikAnimMc(Clone)"));
			Assert.True(s.Active("gameMC/ParentObject/FlagObject/kubik_flag"));

			// Tapping the dice's hint flag plants a flag, and the flag count falls from 40 to 39.
			s.Run("send gameMC/ParentObject/FlagObject/kubik_flag/core klac", "wait 1.5");
			Assert.Equal("39", s.Text("gameMC/flag_mc/TextMesh"));
			Assert.True(s.Active("gameMC/ParentObject/FlagObject/mega_flag"));
		}
	}

	[Fact]
	public void DiceWithoutCoinsOpensTheBank() {
		// Thirty coins is less than the 40 a throw costs, so the bank opens instead of the dice.
		using (Session s = new Session(profile: p => p["mony"] = 30)) {
			s.Level();
			s.Run("send gameMC/coreGame kubikBT");
			Assert.Equal("Buy coins", s.Text("bank/tittle"));
			Assert.False(s.Active("gameMC/coreGame/KubikAnimMc(Clone)"));
		}
	}

	[Fact]
	public void TapUnderAnOpenWindowPlantsNothing() {
		using (Session s = new Session(profile: p => p["level"] = 2)) {
			s.Level();
			s.Plant(100, 40);
			s.Plant(560, 320);
			s.Plant(20, 300);
			Assert.Equal("Free dice", s.Text("helpWind/levelOkTx"));
			s.Plant(300, 300);
			// Three plants bring 40 flags down to 37. The fourth tap lands under the open help
			// window and plants nothing.
			Assert.Equal(37, statics.userInfo.flag);
		}
	}

	[Fact]
	public void MissesOfferAFreeDice() {
		using (Session s = new Session(profile: p => p["level"] = 2)) {
			s.Level();
			s.Plant(500, 300);
			s.Plant(520, 300);
			// Two misses are not enough; the third one offers the free dice.
			Assert.False(s.Active("helpWind"));
			s.Plant(540, 300);
			Assert.Equal("Free dice", s.Text("helpWind/levelOkTx"));
			Assert.Equal("Use it", s.Text("helpWind/ButtonGo/TextMesh"));

			s.Run("send helpWind button");
			Assert.False(s.Active("helpWind"));
			Assert.True(s.Active("gameMC/coreGame/KubikAnimMc(Clone)"));
			// Using the free dice raises `helpCount` on the server profile to 2.
			Assert.Equal(2, (int)s.server.Profile("device-0001")["helpCount"]);
		}
	}

	[Theory]
	[InlineData(10, "The dice")]
	[InlineData(14, "Ask friends")]
	[InlineData(17, "Good luck!")]
	public void LevelsOpenTheirHelpPage(int level, string title) {
		using (Session s = new Session(profile: p => p["level"] = level)) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 2");
			Assert.Equal(title, s.Text("helpWind/levelOkTx"));
			s.Run("send helpWind button");
			Assert.False(s.Active("helpWind"));
		}
	}

	[Fact]
	public void HelpFromTheMapPagesToTheEnd() {
		using (Session s = new Session()) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation upHELP");
			foreach (string title in new[] { "How to play", "Free dice", "The dice", "Ask friends", "Good luck!" }) {
				Assert.Equal(title, s.Text("helpWind/levelOkTx"));
				s.Run("send helpWind button");
			}
			Assert.False(s.Active("helpWind"));
		}
	}

	[Theory]
	[InlineData(0, 50, 0)]
	[InlineData(1, 0, 50)]
	public void ChestLevelGrantsItsPrizeAndGoesOn(int type, int flags, int coins) {
		// Type 0 grants flags and type 1 grants coins, each worth `sumsunduk` (50), as the inline
		// data expects.
		using (Session s = new Session(profile: p => { p["level"] = 29; p["sunduk"] = new System.Text.Json.Nodes.JsonObject { ["type"] = type, ["sumsunduk"] = 50 }; })) {
			s.Level();
			s.Plant(435, 230);
			s.Run("wait 1", "send LevelComp nextBt", "wait 1");
			// The failure message lists every request so that a missing level load can be seen.
			Assert.True(s.server.requests.Contains("/hotcould/php/levels/android/level1.php do=ini"), string.Join("\n", s.server.requests));
			Assert.Equal("Chest level", s.Text("gameMC/zagadka_text"));
			Assert.False(s.Active("SundukMc/Button1"));
			s.Run("wait 2");
			// The chest button appears only after a two-second delay.
			Assert.True(s.Active("SundukMc/Button1"));

			int flagsBefore = statics.userInfo.flag, coinsBefore = statics.userInfo.money;
			s.Run("send SundukMc clikc_sunduk", "wait 1");
			Assert.Equal("50", s.Text("PrizSunduk/tx"));
			Assert.Equal(flagsBefore + flags, statics.userInfo.flag);
			Assert.Equal(coinsBefore + coins, statics.userInfo.money);
			// Opening the chest already saves level 31, which is two past the level 29 the test
			// started from.
			Assert.Equal(31, (int)s.server.Profile("device-0001")["level"]);
			s.Run("send PrizSunduk claim", "wait 1");
			Assert.False(s.Active("SundukMc"));
			Assert.Equal("Where does the sun rise?", s.Text("gameMC/zagadka_text"));
			Assert.Equal(31, statics.userInfo.level);
		}
	}

	[Fact]
	public void FinalLevelShowsTheSupportPrices() {
		using (Session s = new Session(profile: p => p["level"] = 100)) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 1");
			Assert.Equal("Support us: $0.99", s.Text("finish/Button1/Text"));
			Assert.Equal("Support us: $19.99", s.Text("finish/Button4/Text"));
		}
	}

	[Fact]
	public void Level72OpensTheStoreAsk() {
		using (Session s = new Session(profile: p => p["level"] = 72)) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 2");
			Assert.Contains("OpenURL", s.Run("send CoolGame button_ok"));
			s.Run("send CoolGame button_exit");
			Assert.False(s.Active("CoolGame"));
		}
	}

	[Fact]
	public void OutOfFlagsOpensNoFlagWithTheTime() {
		using (Session s = new Session(profile: p => { p["flag"] = 0; p["lastDay"] = DateTime.Now.ToString("yyyy-MM-dd"); })) {
			s.Level();
			s.Plant(500, 300);
			// The noFlag countdown reads as minutes and two-digit seconds, for example "59:07".
			Assert.Matches(@"^\d+:\d\d$", s.Text("noFlag/tx"));
			s.Run("send noFlag exit");
			Assert.False(s.Active("noFlag"));
		}
	}
}
