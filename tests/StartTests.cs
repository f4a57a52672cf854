/*
 * Checks the first start of the game: the map's values, the day bonus, the first level's riddle
 * and help, and recovery when the server is missing or stops partway through the start. UtilsTests
 * checks two stream helpers on their own, reading a length-prefixed string and copying a bounded
 * number of bytes.
 */
using System.IO;
using System.Text;
using Xunit;

public class StartTests {

	[Fact]
	public void StartShowsTheMapThenTheFirstLevel() {
		using (Session s = new Session()) {
			s.Run("wait 2");
			// 30 flags before the bonus and 40 after it: day 1 of the bonus adds 10, matching the
			// day-1 row in TimeTests.
			Assert.Equal("30", s.Text("StartLocation/flaftx"));
			Assert.Equal("Your level: 1", s.Text("StartLocation/youleveltx"));
			Assert.True(s.Active("StartLocation/ButtonOK") && s.Active("StartLocation/ButtonSHARE") && s.Active("StartLocation/ButtonMENU"));
			Assert.Equal("Day 2", s.Text("DayBonus/Day2/podtekst/tx"));

			s.Run("send DayBonus okBT");
			Assert.False(s.Active("DayBonus"));
			Assert.Equal("40", s.Text("StartLocation/flaftx"));

			s.Run("send StartLocation newGame", "wait 2");
			Assert.Equal("Where does the sun rise?", s.Text("gameMC/zagadka_text"));
			Assert.Equal("40", s.Text("gameMC/flag_mc/TextMesh"));
			Assert.Equal("100", s.Text("gameMC/money_mc/TextMesh"));
			Assert.Contains("/hotcould/level_img/sun_en.png", s.server.requests);
			Assert.Equal("How to play", s.Text("helpWind/levelOkTx"));
			Assert.Equal("Read the riddle and plant a flag where the answer is on the picture.", s.Text("helpWind/levelOkTxArray"));
		}
	}

	[Fact]
	public void SecondStartOfTheDayHasNoDayBonus() {
		// lastDay set to today marks the game as already started today, so no DayBonus window
		// opens.
		using (Session s = new Session(profile: p => { p["lastDay"] = System.DateTime.Now.ToString("yyyy-MM-dd"); p["day"] = 3; })) {
			s.Run("wait 2");
			Assert.True(s.Active("StartLocation/ButtonOK"));
			Assert.False(s.Active("DayBonus"));
		}
	}

	[Fact]
	public void WithoutServerTheRetryGoesOnOnceItIsUp() {
		using (Session s = new Session(withServer: false)) {
			s.Run("wait 1");
			Assert.Equal("No connection", s.Text("miniWind/tittle"));
			Assert.Equal("Check your connection and try again.", s.Text("miniWind/textGL"));
			Assert.True(s.Active("miniWind/ButtonGo"));

			// A retry while the server is still down leaves the window up and the map hidden.
			s.Run("send miniWind bt", "wait 1");
			Assert.True(s.Active("miniWind/ButtonGo"));
			Assert.False(s.Active("StartLocation"));

			s.StartServer();
			s.Run("send miniWind bt", "wait 2");
			Assert.False(s.Active("miniWind"));
			Assert.Equal("30", s.Text("StartLocation/flaftx"));
		}
		// The levels' request fails after the player's own has come.
		using (Session s = new Session()) {
			// Waits in steps of 0.034 s, at most 90 of them, until the player's own ini request
			// has arrived. Stopping the server only then makes the levels request the one that
			// fails.
			for (int i = 0; i < 90 && !s.server.requests.Contains("/hotcould/android/php/v1/ini.php do=ini"); i++) s.Run("wait 0.034");
			s.server.Stop();
			s.Run("wait 1");
			Assert.Equal("No connection", s.Text("miniWind/tittle"));
			// The map's OK button stays hidden while the levels have not loaded.
			Assert.False(s.Active("StartLocation/ButtonOK"));

			s.StartServer();
			s.Run("send miniWind bt", "wait 1");
			Assert.False(s.Active("miniWind"));
			Assert.True(s.Active("StartLocation/ButtonOK"));
		}
	}
}

public class UtilsTests {

	[Fact]
	public void ReadCustomStringReadsLengthPrefixedUtf8() {
		// Four Cyrillic letters take two bytes each in UTF-8, so the prefix is 8, not the
		// character count 4.
		byte[] text = Encoding.UTF8.GetBytes("флаг");
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		// The prefix is a 4-byte unsigned length counted in bytes.
		w.Write((uint)text.Length);
		w.Write(text);
		m.Position = 0;
		Assert.Equal("флаг", new BinaryReader(m).ReadCustomString());
	}

	[Fact]
	public void CopyToStreamCopiesTheCountAndStopsWhereTheSourceEnds() {
		byte[] data = { 1, 2, 3, 4, 5, 6, 7 };
		MemoryStream dst = new MemoryStream();
		// The 3-byte buffer is smaller than the count of 5, so the copy takes several reads. A
		// count of 20 against 7 source bytes stops at the source's end.
		Utils.CopyToStream(new MemoryStream(data), dst, new byte[3], 5);
		Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, dst.ToArray());
		dst = new MemoryStream();
		Utils.CopyToStream(new MemoryStream(data), dst, new byte[3], 20);
		Assert.Equal(data, dst.ToArray());
	}
}
