/*
 * Checks the main menu, settings, store, rating, games-service and offer screens through Session.
 * Tests press MenuPageHandler buttons and send other handlers' methods, then read PlayerPrefs,
 * StaticVariables and which objects are shown. Saved state is set up by writing PlayerPrefs or
 * calling unlock methods, then reopening the menu with restart: true so that the opened menu
 * reflects it. Purchases are checked in two steps: the request returns a "product N not paid"
 * message and changes nothing, and only the success callback grants coins, themes or unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class MenuTests
{
	static void OpenMenu(bool restart = false)
	{
		Start("MenuScene", restart);
		Send("wait 1");
	}

	static string Press(string button) => Send("MenuPageHandler.OnButtonClick " + button, "wait 1");

	static MenuPageHandler Menu => MenuPageHandler.Instance;

	[Fact]
	public void M1_MenuOpensWithCoinsRateAndSignInFromSavedState()
	{
		OpenMenu();
		Assert.Equal(e_MENU_STATE.Menu, StaticVariables.mMenuState);
		foreach (Text label in new[] { Menu.txt_StoreCoinValuesMenu, Menu.txt_StoreCoinValuesStore, Menu.txt_SettingsCoinStore })
			Assert.Equal("" + StaticVariables.CoinValue, label.text);
		Assert.True(Shown("_rateButtton") && Shown("_BtnPremium") && Shown("_BtnUnlockAllLevelsAndGuns"));
		Assert.Equal("Sign In", Text("txt_SignIn"));

		// The game is rated, the theme bought, the player signed in and everything unlocked. After
		// a restart the rate, premium and unlock buttons hide, and sign-in reads Sign Out.
		AdsManager.Instance.IsRated = true;
		PlayerPrefs.SetInt("Themebought", 1);
		PlayerPrefs.SetString("PlayerAuthenticated", "Success");
		Send("MenuPageHandler.UnlockAllLevelsAndUpgrades");
		OpenMenu(restart: true);
		Assert.False(Shown("_rateButtton") || Shown("_BtnPremium") || Shown("_BtnUnlockAllLevelsAndGuns"));
		Assert.Equal("Sign Out", Text("txt_SignIn"));
	}

	[Fact]
	public void M2_WelcomeBonusOnFirstLaunchOnlyAndPaidOnce()
	{
		OpenMenu();
		Assert.True(Shown("WelcomeBonus"));
		int coins = StaticVariables.CoinValue;
		// The bonus is sent twice but pays 1000 only once, and after a restart it is no longer
		// offered.
		Send("MenuPageHandler.AddWelcomeBonus", "MenuPageHandler.AddWelcomeBonus");
		Assert.Equal(coins + 1000, StaticVariables.CoinValue);
		Assert.Equal("" + (coins + 1000), Text("txt_StoreCoinValuesMenu"));
		OpenMenu(restart: true);
		Assert.False(Shown("WelcomeBonus"));
	}

	[Fact]
	public void M3_PlayLoadsTheTutorialThenTheLevelPage()
	{
		OpenMenu();
		// While the tutorial is not saved as complete, Play goes through the loading page to
		// Tutorial_1. Once IsTutorialComplete is 1, Play goes to LevelSelectionScene instead.
		Send("MenuPageHandler.OnButtonClick Play", "wait 0.45");
		Assert.Equal("LoadingPage", Scene);
		Send("wait 1");
		Assert.Equal("Tutorial_1", Scene);

		PlayerPrefs.SetInt("IsTutorialComplete", 1);
		OpenMenu(restart: true);
		Press("Play");
		Assert.Equal("LevelSelectionScene", Scene);
	}

	[Fact]
	public void M4_SettingsPageWithCreditsAndShop()
	{
		OpenMenu();
		Press("Settings");
		Assert.Equal("Settings", Text("txt_Title"));
		// Sound and Music mute their managers' audio sources at once, and Credits and Back swap
		// the title.
		Press("Sound");
		Assert.Equal(0, EffectsSoundManager.Instance._audioSource.volume);
		Press("Music");
		Assert.Equal(0, BGSoundManager.Instance._audioSource.volume);
		Send("SettingsPageScript.onButtonClick Credits");
		Assert.Equal("Credits", Text("txt_Title"));
		Send("SettingsPageScript.onButtonClick Back", "wait 1");
		Assert.Equal("Settings", Text("txt_Title"));

		// Coin opens the store as Shop in place of the settings. The store's Back returns to
		// settings, and the settings' Back returns to the Menu state.
		Press("Coin");
		Assert.Equal("Shop", Text("TitleStore"));
		Assert.True(Shown("obj_Store") && !Shown("obj_Settings"));
		Send("MenuPageHandler.OnButtonClick Back", "wait 1.5");
		Assert.True(Shown("obj_Settings") && !Shown("obj_Store"));
		Send("SettingsPageScript.onButtonClick Back", "wait 1");
		Assert.False(Shown("obj_Settings"));
		Assert.Equal(e_MENU_STATE.Menu, StaticVariables.mMenuState);
	}

	[Theory]
	[InlineData("Sound", "obj_SoundOn", "obj_SoundOff", "SoundState_Zombie", 1)]
	[InlineData("Music", "obj_MusicOn", "obj_MusicOff", "MusicState_Zombie", 1)]
	[InlineData("AutoBuy", "obj_AutoBuyOn", "obj_AutoBuyOff", "AutoBuy_Zombie", 0)]
	[InlineData("Controls", "obj_ControlsOn", "obj_ControlsOff", "Controls_Zombie", 1)]
	public void EachSettingsToggleSavesItsValueAndSwapsItsIcons(string toggle, string on, string off, string key, int initial)
	{
		// initial is the value each toggle starts from. Two presses check the flipped value and
		// then the return, with the on icon shown only for 1.
		OpenMenu();
		Press("Settings");
		foreach (int expected in new[] { 1 - initial, initial })
		{
			Press(toggle);
			Assert.Equal(expected, PlayerPrefs.GetInt(key));
			Assert.Equal(expected == 1, Shown(on));
			Assert.Equal(expected != 1, Shown(off));
		}
	}

	[Fact]
	public void M5_StoreAndShopShowPricesSlidePagesAndGrantOnlyWhenPaid()
	{
		OpenMenu();
		// Only pack 1 has a saved price, so pack 2 reads BUY. next slides the pages to x -1000 and
		// shows only prev, and prev slides them back to 0.
		PlayerPrefs.SetString("coins_1", "$0.99");
		Press("Store");
		Assert.Equal("Store", Text("TitleStore"));
		Assert.Equal(0, Find("_StoreParent").transform.localPosition.x);
		Assert.Equal("$0.99", Text("txt_Pack1Cost"));
		Assert.Equal("BUY", Text("txt_Pack2Cost"));
		Send("ShopHandler.onButtonClick next", "wait 1");
		Assert.Equal(-1000, Find("StoreParent").transform.localPosition.x);
		Assert.True(Shown("obj_Prev") && !Shown("obj_Next"));
		Send("ShopHandler.onButtonClick prev", "wait 1");
		Assert.Equal(0, Find("StoreParent").transform.localPosition.x);

		int coins = StaticVariables.CoinValue;
		// Buy1 only requests product 3; the CoinPack1 callback then adds 10000 coins and updates
		// the store label.
		Assert.Contains("product 3 not paid", Send("ShopHandler.onButtonClick Buy1"));
		Assert.Equal(coins, StaticVariables.CoinValue);
		Send("ShopHandler.onInAppSuccessCallback CoinPack1");
		Assert.Equal(coins + 10000, StaticVariables.CoinValue);
		Assert.Equal("" + (coins + 10000), Text("txt_StoreCoinValuesStore"));
		Press("Back");
		Assert.False(Shown("obj_Store"));

		// Entered through Coin, the store is titled Shop and its pages start at x -1326.
		Press("Coin");
		Assert.Equal("Shop", Text("TitleStore"));
		Assert.Equal(-1326, Find("_StoreParent").transform.localPosition.x);
	}

	[Fact]
	public void StoreHidesEachUnlockButtonOnceItsPartIsOwned()
	{
		OpenMenu();
		Press("Store");
		// Upgrades hide only the guns button. Levels then hide both the levels button and the
		// all-in-one button and set 26 stars.
		Send("ShopHandler.onInAppSuccessCallback UnlockAllUpgrades");
		Assert.True(!Shown("btn_UnlockGuns") && Shown("btn_UnlockLevels") && Shown("btn_UnlockAll"));
		Send("ShopHandler.onInAppSuccessCallback UnlockAllLevels");
		Assert.True(!Shown("btn_UnlockLevels") && !Shown("btn_UnlockAll"));
		Assert.Equal(26, StaticVariables.TotalStarCount);
	}

	[Fact]
	public void M6_RateOpensTheStorePageAndHidesTheRateButton()
	{
		OpenMenu();
		// ratebtn, yes, then rate: the last opens the rating page, marks the game rated and hides
		// the rate button and both popups.
		Press("ratebtn");
		Press("yes");
		Assert.True(Shown("RateSecond"));
		Assert.Contains("OpenURL: https://example.com/rate", Press("rate"));
		Assert.True(AdsManager.Instance.IsRated);
		Assert.False(Shown("_rateButtton") || Shown("RateFirst") || Shown("RateSecond"));
	}

	[Fact]
	public void RatePopupsCloseOnNoAndCancelWithoutRating()
	{
		OpenMenu();
		// No closes the first popup and returns to the Menu state. Cancel on the second popup
		// closes it without rating, so the rate button stays.
		Press("ratebtn");
		Assert.True(Shown("RateFirst"));
		Assert.Equal(e_MENU_STATE.Rate, StaticVariables.mMenuState);
		Press("no");
		Assert.False(Shown("RateFirst"));
		Assert.Equal(e_MENU_STATE.Menu, StaticVariables.mMenuState);
		Press("ratebtn");
		Press("yes");
		Press("cancel");
		Assert.False(Shown("RateFirst") || Shown("RateSecond"));
		Assert.False(AdsManager.Instance.IsRated);
		Assert.True(Shown("_rateButtton"));
	}

	[Fact]
	public void M7_GamesServiceLinksAndCoinVideo()
	{
		OpenMenu();
		// SignIn toggles: the first press signs in and saves Success, and the second signs out and
		// deletes the key. CoinAds pays 250 coins.
		Press("SignIn");
		Assert.Equal("Sign Out", Text("txt_SignIn"));
		Assert.Equal("Success", PlayerPrefs.GetString("PlayerAuthenticated"));
		Press("SignIn");
		Assert.Equal("Sign In", Text("txt_SignIn"));
		Assert.False(PlayerPrefs.HasKey("PlayerAuthenticated"));
		Assert.Contains("leaderboard shown", Press("LB"));
		Assert.Contains("achievements shown", Press("AH"));
		Assert.Contains("OpenURL: https://example.com/more-games", Press("MoreGames"));
		int coins = StaticVariables.CoinValue;
		Press("CoinAds");
		Assert.Equal(coins + 250, StaticVariables.CoinValue);
		Assert.Equal("" + (coins + 250), Text("txt_StoreCoinValuesMenu"));
		Press("Settings");
		Assert.Contains("OpenURL: https://example.com/promo", Press("Promo"));
	}

	[Fact]
	public void M8_PremiumAndUnlockEverythingGrantOnlyOnTheStoreCallback()
	{
		OpenMenu();
		// The Premium request leaves the theme status at "10000", and the callback sets "10011"
		// and hides the button. The unlock-everything request likewise needs its callback before
		// it sets 10 levels and all sniper guns.
		Assert.Contains("product 8 not paid", Press("Premium"));
		Assert.Equal("10000", PlayerPrefs.GetString(StaticVariables.str_Themeunlockedstatus));
		Send("MenuPageHandler.onInAppSuccessCallback Premium");
		Assert.Equal("10011", PlayerPrefs.GetString(StaticVariables.str_Themeunlockedstatus));
		Assert.False(Shown("_BtnPremium"));

		Assert.Contains("product 2 not paid", Press("UnlockEverything"));
		Assert.Equal(1, StaticVariables.LevelUnlockedState);
		Send("MenuPageHandler.onInAppSuccessCallback UnlockAllLevelsAndUpgrades");
		Assert.Equal(10, StaticVariables.LevelUnlockedState);
		Assert.Equal("11111", PlayerPrefs.GetString(StaticVariables.str_SniperGunsUnlocked));
		OpenMenu(restart: true);
		Assert.False(Shown("_BtnUnlockAllLevelsAndGuns"));
	}

	[Fact]
	public void UnlockAllLevelsAndUnlockAllGunsEachUnlockOnlyTheirPart()
	{
		OpenMenu();
		// UnlockAllLevels sets 26 stars without touching unlockedTotalLevels or the guns, and only
		// UnlockallGun fills the gun string.
		Send("MenuPageHandler.UnlockAllLevels");
		Assert.Equal(26, StaticVariables.TotalStarCount);
		Assert.Equal(1, StaticVariables.unlockedTotalLevels);
		Assert.Equal("", PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked));
		Send("MenuPageHandler.UnlockallGun");
		Assert.Equal("11111", PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked));
	}

	[Fact]
	public void M9_OfferPageShowsPricesClaimsAndCancels()
	{
		OpenMenu();
		PlayerPrefs.SetString("unlock_levels_and_guns", "$9.99");
		PlayerPrefs.SetString("discount", "$4.99");
		// Both prices are saved before ShowOfferPage 0, which fills the text from MyAdsManager
		// along with the old and new costs. claim requests product 9 and marks the discount done,
		// and cancel closes the page.
		Send("MenuPageHandler.ShowOfferPage 0", "wait 0.1");
		Assert.Equal(MyAdsManager.myScript.TextMsg_Discount, Text("TxtOfferContent"));
		Assert.Equal("$9.99", Text("OldCost"));
		Assert.Equal("$4.99", Text("NewCost"));
		Assert.Contains("product 9 not paid", Send("MenuPageHandler.OnButtonClick claim"));
		Assert.True(Object.FindObjectOfType<MenuPageHandler>().mbDoneDiscount);
		Send("MenuPageHandler.OnButtonClick cancel");
		Assert.False(Shown("Offerpage"));
		Assert.Equal(e_MENU_STATE.Menu, StaticVariables.mMenuState);
	}

	[Fact]
	public void M10_SpecialPopupsShowTheirPriceOnTheirScreensBuyAndUnlockThroughTheCallback()
	{
		OpenMenu();
		PlayerPrefs.SetString("unlock_all_guns", "$1.99");
		OpenMenu(restart: true);
		// The menu holds exactly one special popup; it reads BUY and requests product 2.
		Assert.Equal("BUY", Assert.Single(Object.FindObjectsOfType<SpecialPopups>()).GetComponentInChildren<Text>().text);
		Assert.Contains("product 2 not paid", Send("SpecialPopups.BuyProduct"));

		// GunSelection opened directly shows no guns popup, but reached from the level page it
		// shows the saved price. Its request alone unlocks nothing; OnExternalCallBack
		// UnlockAllUpgrades unlocks all guns and hides both buttons.
		Start("GunSelection", restart: true);
		Send("wait 1");
		Assert.False(Shown("UnlockAllGuns"));
		Send("GunSelectionHandler.OnButtonClick Back", "wait 2", "LevelSelectionHandler.OnButtonClick Play", "wait 2");
		Assert.Equal("$1.99", Text("UnlockAllGuns"));
		Assert.Contains("product 1 not paid", Send("SpecialPopups.BuyProduct"));
		Assert.NotEqual("11111", PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked));
		Send("SpecialPopups.OnExternalCallBack UnlockAllUpgrades");
		Assert.Equal("11111", PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked));
		Assert.False(Shown("UnlockAllGuns") || Shown("btn_UnlockAllGuns"));

		// Back on the level page, the levels popup reads BUY because no price is saved for it, and
		// its callback opens level 10.
		Send("GunSelectionHandler.OnButtonClick Back", "wait 2");
		Assert.Equal("BUY", Text("UnlockAllLevels"));
		Assert.Contains("product 0 not paid", Send("SpecialPopups.BuyProduct"));
		Send("SpecialPopups.OnExternalCallBack UnlockAllLevels");
		Assert.False(Shown("UnlockAllLevels"));
		Assert.Equal("Level 10", Text("Level10"));
	}
}
