/*
 * Drives the game through Session along three flows: the loading page filling its bar before
 * opening the requested scene and its track, gun selection unlocking guns and moving back or
 * onward, and saved progress outliving a restart. Each test begins with Session.Start, which
 * restores every static to its launch value and, unless restarting, deletes the saved prefs, so
 * tests share nothing and run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void L1_LoadingScreenRisesToTheSceneAndPlaysItsTrack()
	{
		Session.Start("LoadingPage");
		// Set after Start, because Start would put this static back to its launch value.
		StaticVariables.str_SceneToLoad = "Theme_2";
		Session.Send("wait 0.034");
		Assert.Equal("Loading.. 0%", Session.Text("_LoadingText"));
		float[] fills = Enumerable.Range(0, 5).Select(i =>
		{
			Session.Send("wait 0.07");
			// Once the scene has switched and the bar is gone, the sample counts as full (1), so
			// the ordering check still holds.
			return Session.Find("_progressBar")?.GetComponent<Image>().fillAmount ?? 1;
		}).ToArray();
		Assert.Contains(fills, f => f > 0 && f < 1);
		// Equal to its sorted copy only if the fill never went down between samples.
		Assert.Equal(fills.OrderBy(f => f), fills);
		Session.Send("wait 0.2");
		Assert.Equal("Theme_2", Session.Scene);
		Assert.Equal("Track2", BGSoundManager.Instance._audioSource.clip.name);
	}
}

public class GunSelectionTests
{
	[Fact]
	public void G1_GunSelectionShowsCoinsUnlocksGunsAndLeadsOnOrBack()
	{
		Session.Start("LevelSelectionScene");
		Session.Send("wait 1", "LevelSelectionHandler.OnButtonClick Play", "wait 0.5", "LevelSelectionHandler.OnButtonClick Play", "wait 1");
		Assert.Equal("GunSelection", Session.Scene);
		Assert.Equal("" + StaticVariables.CoinValue, Session.Text("txt_Coins"));
		Assert.True(Session.Shown("btn_UnlockAllGuns"));
		// The check is sent after the unlock so the button reads the new saved string and hides.
		Session.Send("GunSelectionHandler.UnlockAllGunbutton", "GunSelectionHandler.CheckForUnlockAllButton");
		Assert.Equal("11111", PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked));
		Assert.False(Session.Shown("btn_UnlockAllGuns"));

		Session.Send("GunSelectionHandler.OnButtonClick Back", "wait 1");
		Assert.Equal("LevelSelectionScene", Session.Scene);
		Assert.Equal(e_MENU_STATE.LevelSelection, StaticVariables.mMenuState);
		Assert.True(Session.Shown("LeveleSlectionPage"));
		Assert.False(Session.Shown("ThemeSelectionPage"));

		Session.Send("LevelSelectionHandler.OnButtonClick Play", "wait 1", "GunSelectionHandler.OnButtonClick Play", "wait 0.1");
		Assert.Equal("LoadingPage", Session.Scene);
		Session.Send("wait 1");
		Assert.Equal("Theme_1", Session.Scene);
	}
}

public class SavedStateTests
{
	[Fact]
	public void T1_CoinsProgressSettingsAndUnlocksSurviveARestart()
	{
		Session.Start("MenuScene");
		Session.Send("wait 1", "MenuPageHandler.AddWelcomeBonus", "MenuPageHandler.UnlockAllLevels", "MenuPageHandler.UnlockallGun",
			"MenuPageHandler.OnButtonClick Settings", "wait 1", "MenuPageHandler.OnButtonClick Music");
		// Read before the restart, which resets this static.
		int coins = StaticVariables.CoinValue;

		Session.Start("MenuScene", restart: true);
		Session.Send("wait 1");
		Assert.Equal("" + coins, Session.Text("txt_StoreCoinValuesMenu"));
		Assert.False(Session.Shown("_BtnUnlockAllLevelsAndGuns"));
		Assert.False(Session.Shown("WelcomeBonus"));
		Session.Send("MenuPageHandler.OnButtonClick Settings", "wait 1");
		Assert.True(Session.Shown("obj_MusicOff"));
		// Music was toggled once before the restart, so its off state must come back from prefs.
		Assert.Equal(0, BGSoundManager.Instance._audioSource.volume);
	}
}
