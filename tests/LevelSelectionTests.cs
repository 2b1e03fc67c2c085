/*
 * Exercises the theme and level pages of the level-selection scene through Session. Tests press
 * buttons by name through LevelSelectionHandler.OnButtonClick, then check the page shown, sprites,
 * texts and saved progress. Unlocks are set up by writing StaticVariables or PlayerPrefs and,
 * where the page must read them when it opens, by reopening with restart: true. Purchases are
 * checked in two steps: the request alone reports an unpaid product, and only the success callback
 * unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class LevelSelectionTests
{
	static void OpenThemes(bool restart = false)
	{
		Start("LevelSelectionScene", restart);
		Send("wait 1");
	}

	static string Press(string button) => Send("LevelSelectionHandler.OnButtonClick " + button, "wait 1");

	static LevelSelectionHandler Levels => LevelSelectionHandler.Instance;

	[Fact]
	public void S1_ThemesOpenByStarsOrPremiumAndPlayOpensTheLevelPage()
	{
		OpenThemes();
		// Theme 1 starts selected with the ButtonImg[1] sprite. Pressing 2 swaps it back to
		// ButtonImg[0] and shows theme 2 locked, darkened and without Play.
		Assert.Same(Levels.ButtonImg[1], Find("Theme1").GetComponent<Image>().sprite);
		Assert.Equal(Color.white, Find("Theme1").GetComponentInChildren<Text>().color);
		Assert.True(Shown("_PlayButton"));
		Press("2");
		Assert.Same(Levels.ButtonImg[0], Find("Theme1").GetComponent<Image>().sprite);
		Assert.Equal("Collect 15 stars to Unlock this Theme", Text("mtDiscription"));
		Assert.True(Find("ThemeDisplayImg").GetComponent<Image>().color.r < 0.3f);
		Assert.False(Shown("_PlayButton"));
		// Theme 4 shows Buy and a lock until onInAppSuccess Premium arrives; after that Play takes
		// over and opens the level page.
		Press("4");
		Assert.True(Shown("_BuyButton") && Shown("LockImage"));
		Assert.Contains("product 8 not paid", Send("LevelSelectionHandler.PurchsePreimumThemerequest"));
		Send("LevelSelectionHandler.onInAppSuccess Premium");
		Assert.Equal("10011", PlayerPrefs.GetString(StaticVariables.str_Themeunlockedstatus));
		Assert.True(Shown("_PlayButton") && !Shown("_BuyButton") && !Shown("LockImage"));
		Press("Play");
		Assert.Equal(e_MENU_STATE.LevelSelection, StaticVariables.mMenuState);
		Assert.True(Shown("LeveleSlectionPage") && !Shown("ThemeSelectionPage"));
	}

	[Fact]
	public void ThemesTwoAndThreeOpenAtFifteenAndTwentyFiveStars()
	{
		OpenThemes();
		// Each row is (theme, stars, open): theme 2 opens at 15 stars but not at 14, and theme 3
		// at 25 but not at 24. The star label follows TotalStarCount on every press.
		foreach ((int theme, int stars, bool open) in new[] { (2, 14, false), (2, 15, true), (3, 24, false), (3, 25, true) })
		{
			StaticVariables.TotalStarCount = stars;
			Press("" + theme);
			Assert.Equal(open, Shown("_PlayButton"));
			Assert.Equal(": " + stars, Text("mtStarcount"));
		}
	}

	[Fact]
	public void S2_LevelsOpenUpToTheSavedProgressAndAPickShowsItsGoals()
	{
		OpenThemes();
		// Progress is written and the scene reopened with restart, so the level page reads 3
		// unlocked levels and 2 stars for level 2.
		StaticVariables.LevelUnlockedState = 3;
		PlayerPrefs.SetInt(StaticVariables.strXpCountVAl + "12", 2);
		OpenThemes(restart: true);
		Press("Play");
		for (int level = 1; level <= 10; level++)
		{
			Assert.Equal(level <= 3 ? "Level " + level : "Locked", Text("Level" + level));
			Assert.Equal(level <= 3, Find("Level" + level).GetComponent<Button>().interactable);
		}
		// Level 2 shows 490, 350 and 70 XP, a time of 2:00, and two of its three stars from the
		// saved 2.
		Press("2");
		Assert.Same(Levels.ButtonImg[1], Find("Level2").GetComponent<Image>().sprite);
		Assert.Same(Levels._LevelImagesArray[2], Find("LevelDisplayImage").GetComponent<Image>().sprite);
		Assert.Equal(new[] { "490 XP", "350 XP", "70 XP", "2:00" }, new[] { Text("Xp1"), Text("Xp2"), Text("Xp3"), Text("MyGameTime") });
		Assert.True(Shown("Star1") && Shown("Star2") && !Shown("Star3"));
		Press("Back");
		Assert.Equal(e_MENU_STATE.ThemeSelection, StaticVariables.mMenuState);
		Assert.True(Shown("ThemeSelectionPage") && !Shown("LeveleSlectionPage"));
	}

	[Fact]
	public void TheStarsShownFollowTheSavedStars()
	{
		OpenThemes();
		Press("Play");
		// Saved counts from 1 to 3 light that many stars, while 0 and the out-of-range 4 light
		// none.
		foreach (int saved in new[] { 0, 1, 2, 3, 4 })
		{
			PlayerPrefs.SetInt(StaticVariables.strXpCountVAl + "11", saved);
			Press("1");
			Assert.Equal(new[] { saved >= 1 && saved <= 3, saved >= 2 && saved <= 3, saved == 3 }, new[] { Shown("Star1"), Shown("Star2"), Shown("Star3") });
		}
	}

	[Fact]
	public void S3_PlayOpensGunSelectionAnd1500TheSniperLevel()
	{
		OpenThemes();
		Press("Play");
		// The 0.45 s wait catches the loading page before the gun selection scene loads.
		Send("LevelSelectionHandler.OnButtonClick Play", "wait 0.45");
		Assert.Equal("LoadingPage", Scene);
		Send("wait 1");
		Assert.Equal("GunSelection", Scene);

		OpenThemes();
		Press("Play");
		// 1500 skips gun selection and loads Scene 3 in sniper mode with gun 6.
		Press("1500");
		Assert.Equal("Scene 3", Scene);
		Assert.True(StaticVariables.m_bIsSniperGamePlay);
		Assert.Equal(6, StaticVariables.i_SelectedGun);
	}

	[Fact]
	public void AfterTheSniperLevelWonOrLeftNoLevelPastTheTenthIsSavedAndTheLevelPageOpens()
	{
		OpenThemes();
		Press("Play");
		Press("1500");
		Send("wait 1");
		// Six kills 2 s apart win the sniper level, and Next then leads back to the level page.
		for (int kill = 0; kill < 6; kill++)
			Send("UIManager.OnZombieKilled 40 false", "wait 2");
		Send("wait 3", "UIManager.OnButtonClick Next", "wait 1.5");
		Press("Play");
		Assert.True(Shown("LeveleSlectionPage"));

		// Winning the sniper level unlocks nothing, so LevelUnlockedState is still 1.
		OpenThemes(restart: true);
		Assert.Equal(1, StaticVariables.LevelUnlockedState);
		Press("Play");
		Assert.True(Shown("LeveleSlectionPage"));

		Press("1500");
		// Leaving through pause, Retry and then Back from gun selection also ends on the level
		// page.
		Send("wait 1", "UIManager.OnButtonClick Pause", "wait 1", "UIManager.OnButtonClick Retry", "wait 2", "GunSelectionHandler.OnButtonClick Back", "wait 2");
		Assert.True(Shown("LeveleSlectionPage"));
	}

	[Fact]
	public void S4_StoreFromEitherPageReturnsToThatPage()
	{
		OpenThemes();
		Press("Store");
		Assert.True(Shown("obj_Store"));
		Press("Back");
		Assert.Equal(e_MENU_STATE.ThemeSelection, StaticVariables.mMenuState);
		Assert.False(Shown("obj_Store"));
		Press("Play");
		Press("Store");
		Assert.True(Shown("obj_Store"));
		Press("Back");
		Assert.Equal(e_MENU_STATE.LevelSelection, StaticVariables.mMenuState);
		Assert.True(Shown("LeveleSlectionPage") && !Shown("obj_Store"));
	}

	[Fact]
	public void S5_UnlockAllLevelsAsksTheStoreAndItsPopupComesEverySecondEntry()
	{
		// The popup is skipped on the first entry to the level page and shown on the second. The
		// request alone leaves level 2 locked; UnlockAllLevelsSuccess opens all 10 levels, sets 26
		// stars and hides its button.
		OpenThemes();
		Press("Play");
		Assert.False(Shown("UnlockAllLevels"));
		Press("Back");
		Press("Play");
		Assert.True(Shown("UnlockAllLevels"));
		Assert.Contains("product 0 not paid", Press("UnlockLevels"));
		Assert.Equal("Locked", Text("Level2"));
		Send("LevelSelectionHandler.UnlockAllLevelsSuccess");
		Assert.Equal("Level 10", Text("Level10"));
		Assert.Equal(26, StaticVariables.TotalStarCount);
		Assert.False(Shown("btn_UnlockAllLevelsButton"));
	}

	[Fact]
	public void S6_NextFromACompletedLevelOpensTheLevelPage()
	{
		// Starts the level directly and wins it with six kills 2 s apart. Next must then land on
		// the level page of LevelSelectionScene with level 2 open.
		Start("Theme_1");
		Send("wait 1");
		for (int kill = 0; kill < 6; kill++)
			Send("UIManager.OnZombieKilled 40 false", "wait 2");
		Send("wait 3", "UIManager.OnButtonClick Next", "wait 1.5");
		Assert.Equal("LevelSelectionScene", Scene);
		Assert.Equal(e_MENU_STATE.LevelSelection, StaticVariables.mMenuState);
		Assert.True(Shown("LeveleSlectionPage") && !Shown("ThemeSelectionPage"));
		Assert.Equal("Level 2", Text("Level2"));
	}
}
