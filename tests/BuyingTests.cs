using System;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class BuyingTests {

	/// <summary>
	/// Good for exactly one purchase: `BuyProduct` reads `nextAnswer` and at once resets it to
	/// `FAILED`, so it must be called again before every purchase that should succeed.
	/// </summary>
	static void NextPurchasePaid() { Billing.nextAnswer = eBillingTransactionState.PURCHASED; }

	[Fact]
	public void StorePricesShowOnTheButtons() {
		// Zero flags, with `lastDay` set to today, gives a session with no flags left, so planting
		// opens the noFlag window.
		using (Session s = new Session(profile: p => { p["flag"] = 0; p["lastDay"] = DateTime.Now.ToString("yyyy-MM-dd"); })) {
			s.Level();
			// Prices come from the products in Resources/NPSettings.json, which the product
			// request answers with in the next frame.
			Assert.Equal("$0.99", s.Text("gameMC/ButtonNextLevel/tx"));
			s.Plant(500, 300);
			Assert.Equal("Buy 150 flags for $0.99", s.Text("noFlag/ButtonGo/TextMesh"));
			s.Run("send noFlag exit", "send gameMC/coreGame openBankPoints");
			Assert.Equal("$9.99", s.Text("bank/mc3/Button/TextMesh"));
			Assert.Contains("Registered for remote notifications", s.Log);
		}
	}

	[Fact]
	public void BankSwitchesBetweenCoinsAndFlags() {
		using (Session s = new Session()) {
			s.Level();
			s.Run("send gameMC/coreGame openBankCoins");
			Assert.Equal("Buy coins", s.Text("bank/tittle"));
			Assert.Equal("$14.99", s.Text("bank/cmc4/Button/TextMesh"));
			Assert.Equal("Remove ads for $4.99", s.Text("bank/ButtonADS/TextMesh"));
			Assert.False(s.Active("bank/mc1"));
			s.Run("send bank selectPoints");
			Assert.Equal("Buy flags", s.Text("bank/tittle"));
			Assert.False(s.Active("bank/cmc1") || s.Active("bank/ButtonADS"));
			// With `bankWaiting` sent first, `exit` leaves the bank open. It closes only after
			// `destroy_miniWindBay`.
			s.Run("send CrossAndSoc bankWaiting", "send bank exit");
			Assert.True(s.Active("bank"));
			s.Run("send CrossAndSoc destroy_miniWindBay", "send bank exit");
			Assert.False(s.Active("bank"));
		}
	}

	[Fact]
	public void UnpaidPurchaseShowsItsFailedWindowAndReportsTheError() {
		using (Session s = new Session()) {
			s.Level();
			// The purchase answer waits for the next frame, so the waiting title shows first.
			s.Run("send gameMC/coreGame openBankCoins", "send bank buyCoints2");
			Assert.Equal("Please wait…", s.Text("miniWind/tittle"));
			s.Run("wait 0.1");
			Assert.Equal("Coins not bought", s.Text("miniWind/tittle"));
			// Default money is 100. An unpaid purchase leaves it there and reports the failure to
			// the server as `error_add`.
			Assert.Equal(100, statics.userInfo.money);
			Assert.Contains("/hotcould/android/php/v1/ini.php do=error_add", s.server.requests);
			// Each failed purchase has its own title: large flag packs (buyPoints4), small ones
			// (buyPoints1) and ad removal.
			s.Run("send miniWind bt", "send bank selectPoints", "send bank buyPoints4", "wait 0.1");
			Assert.Equal("Purchase failed", s.Text("miniWind/tittle"));
			s.Run("send miniWind bt", "send bank buyPoints1", "wait 0.1");
			Assert.Equal("Flags not bought", s.Text("miniWind/tittle"));
			s.Run("send miniWind bt", "send bank ads", "wait 0.1");
			Assert.Equal("Ads not removed", s.Text("miniWind/tittle"));
		}
	}

	[Fact]
	public void PaidPurchasesGrantWhatTheyBuy() {
		using (Session s = new Session()) {
			s.Level();
			s.Run("send gameMC/coreGame openBankCoins");
			NextPurchasePaid();
			s.Run("send bank buyCoints1", "wait 0.1");
			Assert.Equal("Coins bought", s.Text("miniWind/tittle"));
			// 100 starting coins plus the coin pack gives "350", so buyCoints1 adds 250.
			Assert.Equal("350", s.Text("gameMC/money_mc/TextMesh"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=coins_shop", s.server.requests);

			NextPurchasePaid();
			s.Run("send miniWind bt", "send bank selectPoints", "send bank buyPoints1", "wait 0.1");
			Assert.Equal("Flags bought", s.Text("miniWind/tittle"));
			// A session starts with 40 flags, and the 150-flag pack raises that to 190.
			Assert.Equal(190, statics.userInfo.flag);

			NextPurchasePaid();
			s.Run("send miniWind bt", "send bank buyPoints4", "wait 0.1");
			Assert.Equal(60, statics.userInfo.maxFlag);
			// The raised flag cap is saved to the server profile as well as kept locally.
			Assert.Equal(60, (int)s.server.Profile("device-0001")["maxFlag"]);

			NextPurchasePaid();
			s.Run("send miniWind bt", "send bank selectCoins", "send bank ads", "wait 0.1");
			Assert.Equal("Ads removed", s.Text("miniWind/tittle"));
			// After a paid ad removal, `add_ads` is false and the bank hides its ads button.
			Assert.False(statics.userInfo.add_ads);
			Assert.False(s.Active("bank/ButtonADS"));
			// None of the four paid purchases in this test reports an error.
			Assert.DoesNotContain("/hotcould/android/php/v1/ini.php do=error_add", s.server.requests);
		}
	}

	[Fact]
	public void RewardedVideoGrantsTenFlags() {
		using (Session s = new Session()) {
			s.Level();
			s.Run("send gameMC/coreGame openBankPoints", "send bank ask");
			// Starting flags 40 plus the ten from the video gives 50. The ask button then hides.
			Assert.Equal(50, statics.userInfo.flag);
			Assert.False(s.Active("bank/ButtonAsk"));
		}
	}

	[Fact]
	public void NextLevelForMoneyWinsOnlyWhenPaid() {
		using (Session s = new Session()) {
			s.Level();
			// Without `NextPurchasePaid`, buying the next level fails and shows the flags failure
			// title.
			s.Run("send gameMC/coreGame nextLevelBt", "wait 0.1");
			Assert.Equal("Flags not bought", s.Text("miniWind/tittle"));
			s.Run("send miniWind bt");
			NextPurchasePaid();
			// The level-complete window takes longer to appear than a purchase answer does, hence
			// the 2.5-second wait.
			s.Run("send gameMC/coreGame nextLevelBt", "wait 2.5");
			Assert.Equal("In the east, top left.", s.Text("LevelComp/levelOkTxArray"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=next_level", s.server.requests);
		}
	}

	[Fact]
	public void NoFlagWindowBuysWatchesAndReminds() {
		using (Session s = new Session(profile: p => { p["flag"] = 0; p["lastDay"] = DateTime.Now.ToString("yyyy-MM-dd"); })) {
			s.Level();
			s.Plant(500, 300);
			// From 0 flags, sharing grants 10. The paid buy then adds 150, giving 160.
			s.Run("send noFlag ShareFB");
			Assert.Equal(10, statics.userInfo.flag);
			NextPurchasePaid();
			s.Run("send noFlag buyFlag", "wait 0.1");
			Assert.Equal(160, statics.userInfo.flag);
			Assert.Equal("Flags bought", s.Text("miniWind/tittle"));
			Assert.DoesNotContain("/hotcould/android/php/v1/ini.php do=error_add", s.server.requests);

			s.Run("send miniWind bt", "set noFlag/CheckboxControl tk2dUIToggleControl.IsOn true");
			string printed = s.Run("send noFlag exit");
			Assert.Contains("Notification notification-", printed);
			Assert.Contains(DateTime.Now.AddSeconds(6000).ToString("yyyy-MM-dd HH:mm"), printed);
			Assert.False(s.Active("noFlag"));
		}
	}

	[Fact]
	public void SupportPurchasesThankOrReport() {
		// Level 100 opens the finish screen with the support buttons.
		using (Session s = new Session(profile: p => p["level"] = 100)) {
			s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 1");
			s.Run("send finish buy_support_2", "wait 0.1");
			// An unpaid support purchase shows no window and only reports `error_add`.
			Assert.False(s.Active("miniWind"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=error_add", s.server.requests);
			NextPurchasePaid();
			s.Run("send finish buy_support_4", "wait 0.1");
			Assert.Equal("Thank you!", s.Text("miniWind/tittle"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=support_49", s.server.requests);
		}
	}

	[Fact]
	public void AdsShowEveryFewLevelsUntilRemoved() {
		using (Session s = new Session(profile: p => p["level"] = 5)) {
			// At level 5 an ad is shown when the level starts. The second session sets `removeADS`
			// in its profile, and no ad is shown.
			Assert.Contains("Advertisement.Show", s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 1"));
		}
		using (Session s = new Session(profile: p => { p["level"] = 5; p["removeADS"] = 1; })) {
			Assert.DoesNotContain("Advertisement.Show", s.Run("wait 2", "send DayBonus okBT", "send StartLocation newGame", "wait 1"));
		}
	}

	[Fact]
	public void AskFriendsWithoutLogInGoesThroughTheShareSheet() {
		using (Session s = new Session()) {
			s.Level();
			s.Run("send gameMC/coreGame askBT");
			Assert.Equal("Please wait…", s.Text("miniWind/tittle"));
			Assert.Contains("Share sheet: Help me find the answer: Where does the sun rise?", s.Run("wait 0.2"));
			Assert.False(s.Active("miniWind"));
			Assert.Contains("/hotcould/android/php/v1/ini.php do=ingame_ok_sms", s.server.requests);
		}
	}
}
