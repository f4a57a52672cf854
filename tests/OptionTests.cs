/*
 * Drives the options, language and sound windows through scripted sessions and checks what a
 * restart keeps. `Options` opens the options window for each test. Choosing a language in the list
 * only previews it; `accept` saves it locally and on the server, and `exit` reverts to the
 * previous language. Sound and language are checked again after `Restart`, so they must survive in
 * the saved profile.
 */
using System;
using UnityEngine;
using Xunit;

public class OptionTests {

	/// <summary>
	/// Dismisses the day bonus, then opens the options window. A null profile leaves the session's
	/// default profile unchanged.
	/// </summary>
	static Session Options(Action<System.Text.Json.Nodes.JsonObject> profile = null) {
		Session s = new Session(profile: profile);
		s.Run("wait 2", "send DayBonus okBT", "send StartLocation upMENU", "wait 0.1");
		return s;
	}

	[Fact]
	public void OptionsHideTheMapUntilClosed() {
		using (Session s = Options()) {
			Assert.False(s.Active("StartLocation"));
			Assert.Equal("Language: English", s.Text("option/ButtonLang"));
			s.Run("send option exit");
			Assert.False(s.Active("option"));
			Assert.True(s.Active("StartLocation/ButtonOK"));
		}
	}

	[Fact]
	public void SoundTogglesAndTheNextStartKeepsIt() {
		using (Session s = Options()) {
			Assert.True(s.Active("option/ButtonSoundON"));
			s.Run("send option SoundON");
			// Sound off sets the listener volume to 0 and saves `sound` 0 to the server profile.
			Assert.Equal(0, AudioListener.volume);
			Assert.True(s.Active("option/ButtonSoundOFF") && !s.Active("option/ButtonSoundON"));
			Assert.Equal(0, (int)s.server.Profile("device-0001")["sound"]);

			s.Restart();
			s.Run("wait 2", "send StartLocation upMENU", "wait 0.1");
			Assert.Equal(0, AudioListener.volume);
			Assert.True(s.Active("option/ButtonSoundOFF"));
			s.Run("send option SoundOFF");
			Assert.Equal(1, AudioListener.volume);
			Assert.Equal(1, (int)s.server.Profile("device-0001")["sound"]);
		}
	}

	[Fact]
	public void LanguagePreviewsAcceptsAndKeepsIt() {
		using (Session s = Options()) {
			s.Run("send option laung", "wait 0.1");
			Assert.Equal("Français", s.Text("language/area/content/language_1/nameTX"));
			Assert.True(s.Active("language/area/content/language_1/flag1") && !s.Active("language/area/content/language_1/flag0"));
			// The list starts with index 0 selected, for English.
			Assert.Equal(0, GameObject.Find("language/area/content").GetComponent<tk2dUIToggleButtonGroup>().SelectedIndex);
			Assert.Equal("Language: English", s.Text("language/tittle"));

			// Setting `SelectedIndex` to a new value sends the group's change message, which
			// previews that language in the title. Setting the same value again sends nothing.
			s.Run("set language/area/content tk2dUIToggleButtonGroup.SelectedIndex 1");
			Assert.Equal("Langue : Français", s.Text("language/tittle"));
			s.Run("set language/area/content tk2dUIToggleButtonGroup.SelectedIndex 5");
			Assert.Equal("Язык: Русский", s.Text("language/tittle"));
			Assert.Equal("Язык: Русский", s.Text("option/ButtonLang"));
			s.Run("send language/area/content exit");
			// `exit` drops the preview and leaves English as the current language.
			Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
			Assert.Equal("Language: English", s.Text("option/ButtonLang"));

			s.Run("send option laung", "wait 0.1", "set language/area/content tk2dUIToggleButtonGroup.SelectedIndex 5", "send language/area/content accept");
			// Accepting saves the chosen language locally as its display name and on the server as
			// "Russia".
			Assert.Equal("Русский", statics.userInfo.localeACTIV);
			Assert.False(s.Active("language"));
			Assert.Equal("Russia", (string)s.server.Profile("device-0001")["systemLanguage"]);

			s.Restart();
			s.Run("wait 2");
			// After the restart, the start screen comes up in Russian, which shows the language
			// was kept.
			Assert.Equal("Ваш уровень: 1", s.Text("StartLocation/youleveltx"));
		}
	}

	[Fact]
	public void GermanStaysAfterARestartWithItsRiddle() {
		using (Session s = Options()) {
			s.Run("send option laung", "wait 0.1", "set language/area/content tk2dUIToggleButtonGroup.SelectedIndex 3", "send language/area/content accept");
			Assert.Equal("Sprache: Deutsch", s.Text("option/ButtonLang"));
			Assert.Equal("German", (string)s.server.Profile("device-0001")["systemLanguage"]);

			s.Restart();
			s.Run("wait 2");
			Assert.Equal("Dein Level: 1", s.Text("StartLocation/youleveltx"));
			s.Run("send StartLocation newGame", "wait 2", "send helpWind button");
			Assert.Equal("Wo geht die Sonne auf?", s.Text("gameMC/zagadka_text"));
			// The level picture is requested in the German version.
			Assert.Contains("/hotcould/level_img/sun_de.png", s.server.requests);
		}
	}

	[Fact]
	public void PortugueseAsksForItsLevelPicture() {
		using (Session s = Options()) {
			s.Run("send option laung", "wait 0.1", "set language/area/content tk2dUIToggleButtonGroup.SelectedIndex 6", "send language/area/content accept",
				"send option exit", "send StartLocation newGame", "wait 2");
			Assert.Contains("/hotcould/level_img/sun_pt.png", s.server.requests);
		}
	}

	[Fact]
	public void HelpAndLinks() {
		using (Session s = Options()) {
			Assert.Contains("OpenURL", s.Run("send option Like"));
			Assert.Contains("OpenURL", s.Run("send option Rate"));
			s.Run("send option FAQ");
			Assert.Equal("How to play", s.Text("helpWind/levelOkTx"));
		}
		using (Session s = new Session("IOS")) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation upMENU", "wait 0.1");
			// In a session made with "IOS", Rate opens no URL.
			Assert.DoesNotContain("OpenURL", s.Run("send option Rate"));
		}
	}

	[Fact]
	public void LabelsFillTheirPlaceholdersAgainOnLanguageChange() {
		using (Session s = new Session(profile: p => { p["flag"] = 0; p["lastDay"] = DateTime.Now.ToString("yyyy-MM-dd"); })) {
			s.Run("wait 2");
			Assert.Equal("Start: level 1", s.Text("StartLocation/startText"));
			s.Level();
			s.Plant(500, 300);
			Assert.Equal("No flags left. New ones come soon.", s.Text("noFlag/text"));
			// Changing the language directly, with no window involved, must refill the labels'
			// placeholders at once.
			I2.Loc.LocalizationManager.CurrentLanguage = "Russia";
			Assert.Equal("Флажки кончились. Скоро будут новые.", s.Text("noFlag/text"));
			s.Run("send noFlag exit", "send gameMC/coreGame exitGame");
			// The start label is refilled too: the localized level word changes, while the rest of
			// the label stays as it was.
			Assert.Equal("Start: уровень 1", s.Text("StartLocation/startText"));
		}
	}
}
