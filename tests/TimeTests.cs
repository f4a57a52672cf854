/*
 * Checks time-driven behaviour: the flag refill countdown, the full-flags case, the day bonus by
 * day in a row, pause and resume, the Escape key, and the limit on no-connection retries. Profiles
 * are seeded with lastDay set to today when the day bonus must stay out of the way.
 */
using System;
using Xunit;

public class TimeTests {

	static string Today() { return DateTime.Now.ToString("yyyy-MM-dd"); }

	[Fact]
	public void FlagTimerRefillsFiveWhenItRunsOut() {
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// The refill timer is set 590 s in the past, so only a few seconds remain. Level uses some
		// of them, and the countdown reads 0:0 followed by seconds when back on the map.
		using (Session s = new Session(profile: p => { p["lastDay"] = Today(); p["timer"] = now - 590; })) {
			s.Level();
			s.Run("send gameMC/coreGame exitGame");
			Assert.StartsWith("+5 flags in 0:0", s.Text("StartLocation/timertx"));
			// After 9 more seconds the refill adds 5 to the starting 30, giving 35, is reported
			// with timerUP, and the countdown starts over.
			s.Run("wait 9");
			Assert.Equal("35", s.Text("StartLocation/flaftx"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=timerUP", s.server.requests);
			Assert.StartsWith("+5 flags in 09:", s.Text("StartLocation/timertx"));
		}
	}

	[Fact]
	public void FullFlagsShowTheMaximumAndDoNotRefill() {
		// 50 flags is the maximum, so the timer text shows full and no timerUP request is ever
		// sent.
		using (Session s = new Session(profile: p => { p["lastDay"] = Today(); p["flag"] = 50; })) {
			s.Run("wait 5");
			Assert.Equal("Flags are full", s.Text("StartLocation/timertx"));
			Assert.DoesNotContain("/hotcould/android/php/v1/ini.php do=timerUP", s.server.requests);
		}
	}

	[Theory]
	[InlineData(1, 10, 0)]
	[InlineData(2, 15, 0)]
	[InlineData(3, 0, 20)]
	[InlineData(4, 0, 25)]
	[InlineData(5, 50, 0)]
	public void DayBonusGrantsByTheDayInARow(int day, int flags, int coins) {
		// lastDay is set to yesterday with the day one lower, so today counts as the next day in a
		// row. The table adds flags on days 1, 2 and 5 and coins on days 3 and 4, on top of 30
		// flags and 100 coins.
		using (Session s = new Session(profile: p => { p["lastDay"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"); p["day"] = day - 1; })) {
			s.Run("wait 2");
			// Today's slot shows the current day and month in place of its day label, with mc1
			// hidden.
			Assert.Equal(DateTime.Now.ToString("dd/MM"), s.Text("DayBonus/Day" + day + "/podtekst/tx"));
			Assert.False(s.Active("DayBonus/Day" + day + "/podtekst/mc1"));
			s.Run("send DayBonus okBT");
			Assert.False(s.Active("DayBonus"));
			Assert.Equal(30 + flags, statics.userInfo.flag);
			Assert.Equal(100 + coins, statics.userInfo.money);
		}
	}

	[Fact]
	public void PauseReportsAndResumeReloads() {
		using (Session s = new Session()) {
			s.Run("wait 2", "pause");
			Assert.EndsWith("do=exit", s.server.requests[s.server.requests.Count - 1]);
			// The server's flag count is changed while the game is paused, so the 44 on the map
			// proves resume reloaded the profile.
			s.server.Profile("device-0001")["flag"] = 44;
			s.Run("resume", "wait 0.1");
			Assert.EndsWith("do=reload", s.server.requests[s.server.requests.Count - 1]);
			Assert.Equal("44", s.Text("StartLocation/flaftx"));
		}
	}

	[Fact]
	public void RefillCountdownGoesOnFromTheNewProfile() {
		using (Session s = new Session()) {
			s.Run("wait 2", "pause");
			// 2.1 s of real time pass while paused. After the reload the countdown lies strictly
			// inside the period, which shows it went on from the profile instead of reaching zero
			// or starting over.
			System.Threading.Thread.Sleep(2100);
			s.Run("resume", "wait 0.1");
			Assert.InRange(UnityEngine.GameObject.Find("mainCore").GetComponent<statics>().timeForUpFlag, 1, 598);
		}
	}

	[Fact]
	public void EscapeQuitsOnThePhone() {
		using (Session s = new Session()) {
			// The default device is ANDROID, where Escape ends the player.
			s.Run("wait 2", "key Escape", "wait 0.1");
			Assert.True(s.player.ended);
		}
	}

	[Fact]
	public void NoConnectionWindowQuitsAfterTheLastRetry() {
		using (Session s = new Session(withServer: false)) {
			s.Run("wait 0.1");
			// With 98 failed retries the button still says Try again. The 99th turns it into
			// Close, and pressing Close ends the player.
			for (int i = 0; i < 98; i++) s.Run("send miniWind bt", "wait 0.05");
			Assert.Equal("Try again", s.Text("miniWind/ButtonGo/TextMesh"));
			s.Run("send miniWind bt", "wait 0.05");
			Assert.Equal("Close", s.Text("miniWind/ButtonGo/TextMesh"));
			Assert.False(s.player.ended);
			s.Run("send miniWind bt");
			Assert.True(s.player.ended);
		}
	}
}
