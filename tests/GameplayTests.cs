/*
 * Drives whole levels through Session: each test starts a scene and sends command strings that
 * either call a game method by class and method name or let time pass ("wait 2"). It then asserts
 * on StaticVariables, the game's singletons and UI objects found by name. Play, Kill and Press
 * bundle the sequences most tests repeat, and their waits give delayed effects, such as moving to
 * the next point or opening the completion panel, time to happen. Values saved in one round, such
 * as pack counts, stars and the controls side, are still there after Play(restart: true), and
 * later assertions rely on that.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class GameplayTests
{
	/// <summary>
	/// Starts the loading page and only then names the scene and level it should open. Both are set
	/// before the 1.5 s wait, during which the loading page goes on to Theme_1 at that level.
	/// </summary>
	static void Play(int level = 1, bool restart = false)
	{
		Start("LoadingPage", restart);
		StaticVariables.str_SceneToLoad = "Theme_1";
		StaticVariables.m_iCurrentLevel = level;
		Send("wait 1.5");
	}

	/// <summary>
	/// Reports count kills worth 40 each, all head shots or none. It then waits 2 s so that a point
	/// cleared by the last kill can move the player on before the caller checks.
	/// </summary>
	static void Kill(int count, bool headShot = false)
	{
		for (int i = 0; i < count; i++)
			Send("UIManager.OnZombieKilled 40 " + headShot.ToString().ToLower());
		Send("wait 2");
	}

	/// <summary>
	/// Returns Session's output for the click so callers can look for log text; the 1.5 s wait lets
	/// panels and scene changes settle.
	/// </summary>
	static string Press(string button) => Send("UIManager.OnButtonClick " + button, "wait 1.5");

	static UIManager UI => UIManager.Instance;

	/// <summary>
	/// Fill level of the Image on the named object, used by the bar checks.
	/// </summary>
	static float Fill(string name) => Find(name).GetComponent<Image>().fillAmount;

	[Fact]
	public void P1_StartSetsTargetsPlacesThePlayerAndShowsCountsAndARescueLevelOpensItsInstruction()
	{
		// Level 1 needs 6 kills split 3 per point, and its first point puts the player at z 30;
		// the pack count reads 5 before any pack is used.
		Play();
		Assert.Equal(6, StaticVariables.m_iTotalZombiestoKill);
		Assert.Equal(3, StaticVariables.m_iZombiesToKillInPoint);
		Assert.Equal(100, StaticVariables.m_fPeopleHealth);
		Assert.Equal(new Vector3(0, 0, 30), FPSPlayer.Instance.transform.position);
		Assert.Equal("" + StaticVariables.CoinValue, UI.txt_CoinsPause.text);
		Assert.Equal("5", Text("txt_HealthPackCount"));
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.True(Shown("Zombie"));

		// Level 4 opens in the Instruction state rather than GamePlay, and only pressing Close
		// moves it to GamePlay and hides the panel.
		Play(level: 4);
		Assert.Equal(e_GAME_STATE.Instruction, StaticVariables.mGameState);
		Assert.True(Shown("obj_Instruction"));
		Press("Close");
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.False(Shown("obj_Instruction"));
	}

	[Fact]
	public void P2_KillsPayCountHeadShotsMoveTheBarAndClearedPointsLeadOn()
	{
		Play();
		int coins = StaticVariables.CoinValue;
		// One head-shot kill at 40 pays 10 coins, counts one head shot and fills the target bar to
		// 1 of 6. The 0.3 s wait lets the HEAD SHOT text appear in the output taken after show.
		Assert.Contains("HEAD SHOT", Send("UIManager.OnZombieKilled 40 true", "wait 0.3", "show"));
		Assert.Equal(coins + 10, StaticVariables.CoinValue);
		Assert.Equal(1, UI.iHeadShotCount);
		Assert.Equal(1 / 6f, Fill("img_TargetZombieBar"), 3);
		// Two more kills make 3, the point target, so after the 2 s wait the point index is 1 and
		// the player has moved from z 30 to z 60. The second point is a KillCivilians point with
		// the health button hidden.
		Kill(2);
		Assert.Equal(1, LevelData.Instance.currentZombiePoint);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.Equal(new Vector3(0, 0, 60), FPSPlayer.Instance.transform.position);
		Assert.False(Shown("btn_Health"));
		Assert.Equal(ZombieGamePlayMode.KillCivilians, ZombieController.Instance._zombieCharacteristics.mZombieGamePlayMode);
		// Three more kills reach 6 of 6; the level-complete state is checked only after an extra 3
		// s wait.
		Kill(3);
		Send("wait 3");
		Assert.Equal(e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
	}

	[Fact]
	public void CoinPayoutCountsGlovesHalvesTwiceAndCapsAtTwoHundred()
	{
		Play();
		// With GlovesSelected at 2, a plain 40 kill pays 20 coins. A 2000 kill then adds between
		// 150 and 199, which stays below the 200 named in the test.
		StaticVariables.GlovesSelected = 2;
		int coins = StaticVariables.CoinValue;
		Send("UIManager.OnZombieKilled 40 false");
		Assert.Equal(coins + 20, StaticVariables.CoinValue);
		Send("UIManager.OnZombieKilled 2000 false");
		Assert.InRange(StaticVariables.CoinValue - coins - 20, 150, 199);
	}

	[Fact]
	public void HeadShotsAreCappedAtTheTarget()
	{
		// Level 10 has a target of 6 head shots. Eight head-shot kills leave the level's count at
		// 6, while the achievement counter still records all 8.
		Play(level: 10);
		for (int i = 0; i < 8; i++)
			Send("UIManager.OnZombieKilled 40 true");
		Assert.Equal(6, UI.iHeadShotCount);
		Assert.Equal(8, StaticVariables.ACH_HEadShotCount);
	}

	[Fact]
	public void P3_LevelCompleteUnlocksCountsStarsScoresAndPaysTheVideoOnce()
	{
		Play(level: 3);
		// Level 3 is the furthest unlocked level here, so completing it raises LevelUnlockedState
		// to 4. Three head shots out of 6 kills give two stars, saved under the key ending in
		// "13", just as level 1 uses "11" in the star test below.
		StaticVariables.LevelUnlockedState = 3;
		Kill(3, headShot: true);
		Kill(3);
		Send("wait 5");
		Assert.Equal(4, StaticVariables.LevelUnlockedState);
		// The summary shows 6 killed, 3 head shots and the coins this level added.
		Assert.Equal(new[] { "6", "3", "" + UI.iCoinsAdded }, new[] { Text("txt_ZombieKilled"), Text("txt_HeadShot"), Text("txt_RewardsEarned") });
		Assert.Equal(2, PlayerPrefs.GetInt(StaticVariables.strXpCountVAl + "13"));
		Assert.Equal(3, StaticVariables.TotalStarCount);
		Assert.Equal(100, Social.reported["leaderboard_stars"]);
		Assert.True(Shown("obj_Share"));
		Assert.True(Shown("Star2") && !Shown("Star3"));

		int coins = StaticVariables.CoinValue;
		// Share, then the reward video. The video pays iCoinsAdded once more, so the shown reward
		// doubles, and its button hides so it cannot pay a second time.
		Send("UIManager.OnButtonClick Share", "UIManager.OnButtonClick RewardVideo", "wait 1");
		Assert.True(AdsManager.Instance.IsShared);
		Assert.Equal(coins + UI.iCoinsAdded, StaticVariables.CoinValue);
		Assert.Equal("" + 2 * UI.iCoinsAdded, Text("txt_RewardsEarned"));
		Assert.False(Shown("RewardVideo"));

		// The purchase request alone unlocks nothing. Only the OnInappSuccess callback opens all
		// 10 levels and hides the unlock button.
		Assert.Contains("product 2 not paid", Send("UIManager.OnButtonClick UnlockAllLevels"));
		Send("UIManager.OnInappSuccess UnlockAllLevelsAndUpgrades");
		Assert.Equal(10, StaticVariables.LevelUnlockedState);
		Assert.False(Shown("UnlockAllLevelsBtnInLevelComplete"));
		Press("Home");
		Send("wait 1");
		Assert.Equal("MenuScene", Scene);
	}

	[Fact]
	public void StarsFollowTheHeadShotShareAndOnlyABetterResultIsSaved()
	{
		Play();
		// Each row is (head shots, stars shown, stars saved for level 1, total stars). The second
		// row shows 1 star but keeps the saved 2, so the total stays 3. The third row improves to
		// 3 stars and raises the total by 1 to 4. The fourth shows 2 stars and keeps 3. The rows
		// compare against values saved by earlier rounds.
		foreach ((int headShots, int shown, int saved, int total) in new[] { (3, 2, 2, 3), (2, 1, 2, 3), (5, 3, 3, 4), (4, 2, 3, 4) })
		{
			Play(restart: true);
			Kill(headShots, headShot: true);
			Kill(6 - headShots);
			Send("wait 5");
			Assert.Equal(shown, Find("obj_LevelCompleted").GetComponent<LevelFailedAnimation>()._Stars.Count(star => star.activeSelf));
			Assert.Equal(saved, PlayerPrefs.GetInt(StaticVariables.strXpCountVAl + "11"));
			Assert.Equal(total, StaticVariables.TotalStarCount);
		}
	}

	[Fact]
	public void OnlyTheFurthestLevelUnlocksTheNext()
	{
		Play(level: 2);
		// Level 2 is below the furthest unlocked level, 5, so winning it leaves LevelUnlockedState
		// at 5. This win also brings up the rate popup, and Yes marks the game rated without
		// leaving LevelComplete.
		StaticVariables.LevelUnlockedState = 5;
		Kill(3);
		Kill(3);
		Send("wait 3");
		Assert.Equal(5, StaticVariables.LevelUnlockedState);
		Assert.True(Shown("obj_Rate"));
		Press("Yes");
		Assert.True(AdsManager.Instance.IsRated);
		Assert.False(Shown("obj_Rate"));
		Assert.Equal(e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
	}

	[Fact]
	public void P4_LevelFailedShowsThePanelAndTheResumeVideoRestoresHealth()
	{
		Play();
		// The heal call leaves the player at 20 hit points, as the sum in P6 shows. The ad offer
		// then appears with its timer already running down, and watching the video restores 200
		// hit points and resumes play.
		Send("FPSPlayer.HealPlayerAfterVideo 20 false", "UIManager.OnAdLevelFailed", "wait 0.5");
		Assert.True(Shown("obj_WatchAds"));
		Assert.True(Fill("WatchVideoTimerImage") < 1);
		Press("WatchVideo");
		Assert.Equal(200, FPSPlayer.Instance.hitPoints);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.False(Shown("obj_WatchAds"));

		Play();
		// Left unanswered, the offer runs out within 6 s and the level-failed panel follows. No
		// gets there at once, OnLevelFailed skips the offer entirely, and Retry goes back to
		// GunSelection.
		Send("UIManager.OnAdLevelFailed", "wait 6");
		Assert.True(Shown("obj_LevelFailed"));
		Assert.Equal(e_GAME_STATE.LevelFailed, StaticVariables.mGameState);

		Play();
		Send("UIManager.OnAdLevelFailed", "UIManager.OnButtonClick No", "wait 2");
		Assert.True(Shown("obj_LevelFailed"));

		Play();
		Send("UIManager.OnLevelFailed", "wait 2");
		Assert.True(Shown("obj_LevelFailed") && !Shown("obj_WatchAds"));
		Press("Retry");
		Send("wait 1");
		Assert.Equal("GunSelection", Scene);
	}

	[Fact]
	public void TheResumeVideoOnACiviliansPointRestoresTheCivilian()
	{
		Play();
		// After 3 kills the player is at the second point, a civilians point. The resume video
		// therefore also brings the civilian back to 100 health with a full-size health bar.
		Kill(3);
		HumanAnimationController civilian = Object.FindObjectOfType<HumanAnimationController>();
		civilian.f_HealthVal = 10;
		Send("UIManager.OnAdLevelFailed", "UIManager.OnButtonClick WatchVideo");
		Assert.Equal(100, civilian.f_HealthVal);
		Assert.Equal(Vector3.one, civilian.obj_HealthBar.transform.localScale);
	}

	[Fact]
	public void P5_PauseWithTogglesResumeRetryAndHome()
	{
		Play();
		// Sound and AutoBuy flip their icons, and SoundState 0 records that sound is off. Home
		// from the pause panel shows a banner before the menu loads.
		Press("Pause");
		Assert.Equal(e_GAME_STATE.Pause, StaticVariables.mGameState);
		Assert.True(Shown("obj_Pause") && Shown("obj_SoundOn") && Shown("obj_MusicOn") && Shown("obj_AutoBuyOff") && Shown("obj_ControlsOn"));
		Send("UIManager.OnButtonClick Sound", "UIManager.OnButtonClick AutoBuy");
		Assert.True(Shown("obj_SoundOff") && Shown("obj_AutoBuyOn"));
		Assert.Equal(0, StaticVariables.SoundState);
		Press("Resume");
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.True(!Shown("obj_Pause") && Shown("obj_GamePlay"));
		Press("Pause");
		Assert.Contains("banner shown", Send("UIManager.OnButtonClick Home", "wait 2"));
		Assert.Equal("MenuScene", Scene);

		Play();
		// The gun and level selection buttons leave the level straight for their scenes.
		Send("UIManager.OnGunSelectionClick 0", "wait 1.5");
		Assert.Equal("GunSelection", Scene);
		Play();
		Send("UIManager.OnLevelSelectionc 0", "wait 1.5");
		Assert.Equal("LevelSelectionScene", Scene);
	}

	[Fact]
	public void P6_PacksHealFreezeAndDistractOnceAtATimeAndEmptyOnesDim()
	{
		Play();
		// A health pack adds a third of 200, so 20 becomes about 86.67 hit points, and the pack
		// count drops from 5 to 4.
		Send("FPSPlayer.HealPlayerAfterVideo 20 false", "UIManager.OnButtonClick HealthIncrease", "wait 0.5");
		Assert.Equal(20 + 200 / 3f, FPSPlayer.Instance.hitPoints, 3);
		Assert.Equal(4, StaticVariables.HealthPackCount);
		Assert.Equal("4", Text("txt_HealthPackCount"));

		// The second Freeze press comes while the first freeze is still running, and the test
		// expects FreezeCount 4 after both. The zombies stay disabled until the 10 s wait ends the
		// freeze; Distraction is checked the same way over 20 s.
		Send("UIManager.OnButtonClick Freeze", "UIManager.OnButtonClick Freeze");
		Assert.Equal(4, StaticVariables.FreezeCount);
		Assert.False(ZombieController.Instance.enabled);
		Send("wait 10");
		Assert.True(ZombieController.Instance.enabled);
		Assert.False(StaticVariables.m_bFreezePowerUp);

		Send("UIManager.OnButtonClick Distraction", "UIManager.OnButtonClick Distraction");
		Assert.Equal(4, StaticVariables.DistractionCount);
		Assert.True(StaticVariables.m_bDistractionPowerUp);
		Send("wait 20");
		Assert.False(StaticVariables.m_bDistractionPowerUp);

		// The last four packs empty the count. The button then dims to alpha 0.5 and stays
		// disabled after a restart.
		for (int i = 0; i < 4; i++)
			Send("UIManager.OnButtonClick HealthIncrease");
		Assert.Equal(0, StaticVariables.HealthPackCount);
		Assert.False(Find("btn_HealthPack").GetComponent<Button>().interactable);
		Assert.Equal(0.5f, Find("btn_HealthPack").GetComponent<Image>().color.a);
		Play(restart: true);
		Assert.Equal("0", Text("txt_HealthPackCount"));
		Assert.False(Find("btn_HealthPack").GetComponent<Button>().interactable);
	}

	[Fact]
	public void P7_AmmoIsBoughtForCoinsAndUsedUp()
	{
		Play();
		int coins = StaticVariables.CoinValue;
		// Buying costs 50 coins for 25 bullets of gun 1, which also reach the weapon; each
		// UpdateAmmoCount uses one bullet.
		Send("UIManager.OnButtonClick AmmoBuy");
		Assert.Equal(coins - 50, StaticVariables.CoinValue);
		Assert.Equal(25, StaticVariables.Gun1_ammo);
		Assert.Equal(25, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);
		Send("UIManager.UpdateAmmoCount");
		Assert.Equal(24, StaticVariables.Gun1_ammo);

		// With 10 coins the purchase fails without charging, and the parent shows the cash
		// message. OnBuyBullets true shows the bullets message instead.
		StaticVariables.CoinValue = 10;
		Send("UIManager.OnButtonClick AmmoBuy");
		Assert.Equal(10, StaticVariables.CoinValue);
		Assert.Equal("Cash Not Avaliable..", Text("obj_BuyBulletsParent"));
		Play();
		Send("UIManager.OnBuyBullets true");
		Assert.Equal("Bullets Not Avaliable..", Text("obj_BuyBulletsParent"));
	}

	[Fact]
	public void P8_HealthBarFillsAndArmourAbove200GoesFirst()
	{
		Play();
		// Pairs sent: 100 200 fills the health bar halfway with no armour shown. 250 300 sets the
		// armour bar and the health bar each at half. 150 300 empties the armour bar and fills
		// health to 0.75.
		Send("UIManager.HealthProgressBar 100 200", "wait 0.5");
		Assert.Equal(0.5f, Fill("spr_HealthProgressBar"), 3);
		Assert.False(Shown("obj_Armor"));
		Send("UIManager.HealthProgressBar 250 300", "wait 0.5");
		Assert.Equal(0.5f, Fill("spr_HealthArmorProgressBar"), 3);
		Assert.Equal(0.5f, Fill("spr_HealthProgressBar"), 3);
		Send("UIManager.HealthProgressBar 150 300", "wait 0.5");
		Assert.Equal(0, Fill("spr_HealthArmorProgressBar"), 3);
		Assert.Equal(0.75f, Fill("spr_HealthProgressBar"), 3);
	}

	[Fact]
	public void P9_ControlsFollowTheRightOrLeftTemplates()
	{
		Play();
		// By default the shoot and freeze buttons sit on the right-hand templates. The Controls
		// toggle in pause sets RightControlState to 0 and moves them onto the left ones, and that
		// choice survives a restart.
		RectTransform shoot = (RectTransform)UI.btn_Shoot.transform;
		Assert.Equal(((RectTransform)UI.Rft_Shoot.transform).anchoredPosition3D, shoot.anchoredPosition3D);
		Assert.Equal(((RectTransform)UI.Rft_Freeze.transform).anchorMin, ((RectTransform)UI.btn_Freeze.transform).anchorMin);
		Press("Pause");
		Press("Controls");
		Assert.Equal(0, StaticVariables.RightControlState);
		Assert.Equal(((RectTransform)UI.Lft_Shoot.transform).anchoredPosition3D, shoot.anchoredPosition3D);
		Play(restart: true);
		Assert.Equal(((RectTransform)UI.Lft_Shoot.transform).anchoredPosition3D, ((RectTransform)UI.btn_Shoot.transform).anchoredPosition3D);
	}

	[Fact]
	public void P10_TheBossLevelMovesOnAtEachKillEndsWithTheBossAndTheNextLevelIsNormal()
	{
		Play(level: 10);
		// Level 10 moves the player to the first waypoint of the next point after every single
		// kill. The second kill ends the level, and the summary then reads 1 killed.
		Send("ZombieController.OnZombieDead 40 false", "wait 2");
		Assert.Equal(LevelData.Instance._levelDataAtPosition[1]._MoveWayPointForPlayer[0].transform.position, FPSPlayer.Instance.transform.position);
		Send("ZombieController.OnZombieDead 40 false", "wait 5");
		Assert.Equal(e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Assert.Equal("1", Text("txt_ZombieKilled"));

		// Next, then through level and gun selection to level 9, which needs 3 kills at its first
		// point like a normal level.
		Send("UIManager.OnButtonClick Next", "wait 1.5", "LevelSelectionHandler.OnButtonClick Play", "wait 1", "LevelSelectionHandler.OnButtonClick 9",
			"LevelSelectionHandler.OnButtonClick Play", "wait 1.5", "GunSelectionHandler.OnButtonClick Play", "wait 1.5");
		Kill(2);
		Assert.Equal(0, LevelData.Instance.currentZombiePoint);
		Kill(1);
		Assert.Equal(1, LevelData.Instance.currentZombiePoint);
	}

	[Fact]
	public void P11_AZombieAtTheSniperTriggerFailsTheLevelAndTheVideoRetriesThePoint()
	{
		Start("LevelSelectionScene");
		// Level 1500 on the level page opens the sniper level. Three kills clear the first point,
		// then a fourth kill and 20 hit points set up the failure at the second point.
		Send("wait 1", "LevelSelectionHandler.OnButtonClick Play", "wait 1", "LevelSelectionHandler.OnButtonClick 1500", "wait 2.5");
		Kill(3);
		Send("UIManager.OnZombieKilled 40 false", "FPSPlayer.HealPlayerAfterVideo 20 false");
		// Kept to check that the retry replaces the zombie controller.
		ZombieController old = ZombieController.Instance;
		StaticVariables.Gun6_ammo = 7;
		Send("ZombieTriggerFail.OnZombieReachedTrigger", "wait 0.5");
		Assert.True(Shown("obj_WatchAds"));
		Press("WatchVideo");
		// The video retries the second point. The old controller is gone and a new one runs, and
		// the player is back at z 60 with 200 hit points. The fourth kill no longer counts, the
		// ammo comes from Gun6_ammo, and the trigger-fail flag is cleared.
		Assert.False(old);
		Assert.True(ZombieController.Instance);
		Assert.Equal(200, FPSPlayer.Instance.hitPoints);
		Assert.Equal(new Vector3(0, 0, 60), FPSPlayer.Instance.transform.position);
		Assert.Equal(3, UI.iTotalZombieKilled);
		Assert.Equal(0, UI.iZombieKilledInPosition);
		Assert.Equal(7, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.False(StaticVariables.sv_snipeTriggerFail);
	}
}
