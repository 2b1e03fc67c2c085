/*
 * Runs the in-level HUD and every popup of a level: pause, level failed, level complete, the
 * watch-ad resume offer, rate, share and instruction. Most of its data is global state in
 * StaticVariables, such as coins, pack counts, per-gun ammo, settings and the game state. Every
 * button reaches the class as a string through OnButtonClick, which acts on it according to
 * StaticVariables.mGameState. Most transitions set the state to none first and then start a
 * coroutine, so clicks made during the delay hit no case. Gameplay code reports kills through
 * OnZombieKilled and failure through OnLevelFailed or OnAdLevelFailed. Screen changes are covered
 * by a black overlay faded with iTween, and scene exits go through the LoadingPage scene with
 * str_SceneToLoad naming the destination.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake and OnEnable and cleared in OnDisable, so it is null while the manager is
	/// disabled. Callers elsewhere in this class check it before use.
	/// </summary>
	public static UIManager Instance;
	[Header("Game Play:")]
	public GameObject obj_Map;
	public Image img_TargetZombieBar;
	/// <summary>
	/// The world x positions of obj_FillBarStart and Obj_FillbarEnd bound how far the kill-progress
	/// indicator can move in UpdateZombieTarget.
	/// </summary>
	public GameObject obj_FillBarStart;
	public GameObject Obj_FillbarEnd;
	public GameObject obj_ZombieTargetIndicator;
	public GameObject Obj_Target;
	public GameObject Obj_Timer;

	public Text txt_HealthPackCount;
	public Text txt_SlMoPackCount;
	public Text txt_DistractionPackCount;
	public Text txt_grenadePackCount;
	public GameObject btn_HealthPack;
	public GameObject btn_SlMoPack;
	public GameObject btn_DistractionPack;
	public GameObject btn_grenadePack;
	public GameObject obj_HitMoneyParent;
	public GameObject obj_AmmoBuyMoneyParent;

	public GameObject obj_BuyBulletsParent;

	[HideInInspector]
	public int iCoinsAdded;
	[HideInInspector]
	public int iTotalZombieKilled;
	[HideInInspector]
	public int iZombieKilledInPosition;
	[HideInInspector]
	public int iHeadShotCount;

	/// <summary>
	/// Set to true only by the AmmoBuy button. Only when it is true does a failed purchase show the
	/// "Cash Not Avaliable.." message, so PurchaseAmmo calls made from elsewhere fail silently.
	/// PurchaseAmmo resets it on both paths.
	/// </summary>
	private bool isPurchaseFromButtonClick;
	/// <summary>
	/// Guards the WatchVideo button so one popup sends a single ad request. It is cleared by
	/// OnVideoViewSuccess and ResetWatchVideoBoolen.
	/// </summary>
	private bool watchVideoSetDelay;

	//ui text 
	public Text txt_CoinsPause;
	public Text txt_CoinsLevelFailed;
	public Text txt_Coins_LevelWin;

	// hand  material
	public Material _handMat;
	/// <summary>
	/// Indexed by GlovesSelected - 1. A selection of 0 leaves the material's texture unchanged.
	/// </summary>
	public Texture[] _HandTexture;

	public GameObject UnlockAllLevelsBtnInLevelComplete;
	public GameObject UnlockAllLevelsBtnInLevelFail;

	public Image spr_HealthProgressBar;
	public Image spr_HealthArmorProgressBar;
	public GameObject obj_Armor;
	public HumanAnimationController script_humanHealth;

	[Header("Pop Ups:")]
	public GameObject obj_Instruction;
	public GameObject obj_Share;
	public GameObject obj_Rate;
	[Header("Share Native")]
	public Text _RateText;
	public Text _ShareText;
	public GameObject obj_WatchAds;
	public Image WatchVideoTimerImage;
	public Text _UnlimitedBuyCost;
	public Text _UnlimtedFreeResume;
	/// <summary>
	/// Written by OnVideoViewSuccess and read by RunWatchVideoTimer when the timer runs out, to
	/// choose between closing the popup and showing the level failed page.
	/// </summary>
	bool watchvideoSuccess;

	public GameObject obj_LevelFailed;
	/// <summary>
	/// True when the failure went through the ad-resume offer (OnAdLevelFailed) and false for a
	/// direct failure (OnLevelFailed).
	/// </summary>
	public bool mbAdResume = false;
	public GameObject obj_LevelCompleted;

	public GameObject obj_GamePlay;
	/// <summary>
	/// The camera used behind the pause, failed and complete pages. OnEnable hides it, and those
	/// pages show it while obj_GamePlay and OBJ_GUN are hidden.
	/// </summary>
	public GameObject obj_Camera;
	public GameObject OBJ_GUN;
	public Image _fadeImg;
	/// <summary>
	/// The current alpha of the fade overlay, written on each tween step by OnFadeValueChange.
	/// FadeIn and FadeOut start from it, so a fade that interrupts another one continues from the
	/// alpha already reached instead of jumping.
	/// </summary>
	float alphaVal;

	[Header("Pause :")]
	public GameObject obj_Pause;
	public GameObject obj_SoundOn;
	public GameObject obj_SoundOff;
	public GameObject obj_MusicOn;
	public GameObject obj_MusicOff;
	public GameObject obj_AutoBuyOn;
	public GameObject obj_AutoBuyOff;
	public GameObject obj_ControlsOn;
	public GameObject obj_ControlsOff;

	[Header("Buttons:")]
	public  GameObject btn_DirectionSwipe;
	public  GameObject btn_Shoot;
	public  GameObject btn_Grenade;
	public  GameObject btn_Aim;
	public  GameObject btn_Reload;
	public  GameObject btn_Health;
	public  GameObject btn_Freeze;

	[Header("Left:")]
	public GameObject Lft_DirectionSwipe;
	public GameObject Lft_Shoot;
	public GameObject Lft_Grenade;
	public GameObject Lft_Aim;
	public GameObject Lft_Reload;
	public GameObject Lft_Health;
	public GameObject Lft_Freeze;
	[Header("Right:")]
	public GameObject Rft_DirectionSwipe;
	public GameObject Rft_Shoot;
	public GameObject Rft_Grenade;
	public GameObject Rft_Aim;
	public GameObject Rft_Reload;
	public GameObject Rft_Health;
	public GameObject Rft_Freeze;

	/// <summary>
	/// Keys have the form "theme_level". Start opens the instruction popup for these levels, so
	/// theme 2 level 5 builds "2_5" and matches.
	/// </summary>
	List<string> RescueLevelsData = new List<string> { "1_4", "1_8", "2_4", "2_5", "3_1", "3_4", "4_4", "4_7", "5_3", "5_5", "5_8" };

	List<int> Theme1Levels = new List<int>() { 3, 9, 11, 15 };
	List<int> Theme2Levels = new List<int>() { 2, 5, 7, 8, 14 };
	List<int> Theme3Levels = new List<int>() { 1, 4, 6, 10, 12, 13 };

	private void Awake()
	{
		// Set in Awake as well as OnEnable, so other objects can reach Instance from their own
		// Start.
		Instance = this;
	}

	void OnEnable()
	{
		// The menu camera stays off during play and is turned on only when a full-screen page
		// replaces the gameplay view.
		if (obj_Camera)
			obj_Camera.SetActive(false);

		Instance = this;
		StaticVariables.CoinValue = StaticVariables.CoinValue;
	}
	void OnDisable()
	{
		// Clearing the reference makes the null checks used by callers skip a manager that has
		// been disabled.
		Instance = null;
	}

	private void Start()
	{
		// Power-up flags are static and outlive the scene, so they are reset here so a new level
		// begins with no power-up marked active.
		obj_GamePlay.SetActive(true);
		StaticVariables.m_bDistractionPowerUp = false;
		StaticVariables.m_bFreezePowerUp = false;
		UpdateCoins();
		UpdateCountOfPacks();
		SetHandBasedOnGlovesSelected();
		FadeOut();

		// Builds the "theme_level" key for RescueLevelsData, for example "3_4".
		string LevelData = "" + StaticVariables.m_iCurrentTheme + "_" + StaticVariables.m_iCurrentLevel;

		// The Tutorial scene takes priority over everything else. Rescue levels wait in the
		// Instruction state until Close is pressed, and every other level enters GamePlay at once.
		if (SceneManager.GetActiveScene().name == "Tutorial")
			StaticVariables.mGameState = e_GAME_STATE.Tutorial;
		else if (RescueLevelsData.Contains(LevelData) )
			ShowInstruction();
		else
			StaticVariables.mGameState = e_GAME_STATE.GamePlay;

		SetControlsBasedOnSelected();

		if (ExternalInterfaceHandler.Instance)
			ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay);

		// Invoke finds the method by its name at run time, so renaming UpdateZombieTarget breaks
		// this call without any compile error. The same applies to the other Invoke and iTween
		// "onupdate" strings in this class.
		Invoke("UpdateZombieTarget", 0.1f);
	}

	private void ResetWatchVideoBoolen()
	{
		// Allows the WatchVideo button to send an ad request again.
		watchVideoSetDelay = false;
	}

	/// <summary>
	/// Button names are matched case-sensitively, and only against the cases for the current state.
	/// A name with no match, or any click while the state is none, does nothing except play the
	/// button sound. The same name, for example "Retry" or "Home", can appear under several states.
	/// </summary>
	public void OnButtonClick(string _btnName)
	{
		Debug.Log("Btn :" + _btnName + "    state   " + StaticVariables.mGameState);
		if (EffectsSoundManager.Instance)
			EffectsSoundManager.Instance.PlayButtonSound();

		switch (StaticVariables.mGameState)
		{
			case e_GAME_STATE.GamePlay:
				if (_btnName == "Pause")
				{
					// Setting the state to none before the delayed coroutine starts means a second
					// Pause click in the meantime matches no case, so the page opens once.
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(ShowPausePage(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "HealthIncrease")
				{
					OnHealthPackClick();
				}
				else if (_btnName == "Distraction")
				{
					// While m_bDistractionPowerUp is set, further clicks are ignored so the
					// power-up cannot be stacked. The flag is set in OnDistractionPackClick and
					// cleared in Start.
					if (!StaticVariables.m_bDistractionPowerUp)
					{
						OnDistractionPackClick();
					}
				}
				else if (_btnName == "Freeze")
				{
					// Same guard for freeze, using m_bFreezePowerUp.
					if (!StaticVariables.m_bFreezePowerUp)
					{
						OnFreezePackClick();
					}
				}
				else if (_btnName == "AmmoBuy")
				{
					// Must be set before PurchaseAmmo runs, so that a lack of coins is reported to
					// the player.
					isPurchaseFromButtonClick = true;
					PurchaseAmmo();
				}

				break;
			case e_GAME_STATE.Pause:
				if (_btnName == "Retry")
				{
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(OnRetryClick(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "Home")
				{
					// This flag is set only on the pause page's Home path; Home from the failed or
					// complete pages leaves it as it is.
					if (!StaticVariables.CameFromPause)
					{
						StaticVariables.CameFromPause = true;
					}

					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(OnHomeClick(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "Resume")
				{
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(ClosePause(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "Sound")
				{
					OnSoundClick();
				}
				else if (_btnName == "Music")
				{
					OnMusicClick();
				}
				else if (_btnName == "AutoBuy")
				{
					OnAutoBuyClick();
				}
				else if (_btnName == "Controls")
				{
					OnControlsClick();
				}
				else if (_btnName == "MoreGames")
				{
					// The pause, failed and complete pages each forward MoreGames to
					// ExternalInterfaceHandler in the same way.
					if (ExternalInterfaceHandler.Instance)
					{
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
					}
				}
				break;
			case e_GAME_STATE.LevelFailed:

				if (_btnName == "Retry")
				{
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(OnRetryClick(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "Home")
				{
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(OnHomeClick(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "CoinAds")
				{
					if (ExternalInterfaceHandler.Instance)
					{
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
					}
				}
				else if (_btnName == "MoreGames")
				{
					if (ExternalInterfaceHandler.Instance)
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
				}
				else if (_btnName == "UnlockAllLevels")
				{
					if (ExternalInterfaceHandler.Instance)
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, OnInappSuccess);
				}
				break;
			case e_GAME_STATE.LevelComplete:

				if (_btnName == "Retry")
				{
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(OnRetryClick(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "Home")
				{
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(OnHomeClick(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "Next")
				{
					StaticVariables.mGameState = e_GAME_STATE.none;
					StartCoroutine(OnNextClick(StaticVariables.f_DelayForButtonClick));
				}
				else if (_btnName == "RewardVideo")
				{
					if (ExternalInterfaceHandler.Instance)
					{
						// The reward result comes back through OnInappSuccess with RewardVideoAds,
						// which leads to RewardvideoCallklback.
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, OnInappSuccess);
					}
				}
				else if (_btnName == "CoinAds")
				{
					if (ExternalInterfaceHandler.Instance)
					{
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
					}
				}
				else if (_btnName == "MoreGames")
				{
					if (ExternalInterfaceHandler.Instance)
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
				}
				else if (_btnName == "Share")
				{
					if (ExternalInterfaceHandler.Instance)
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null);
				}
				else if (_btnName == "Like")
				{
					if (ExternalInterfaceHandler.Instance)
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike, null);
				}
				else if (_btnName == "UnlockAllLevels")
				{
					if (ExternalInterfaceHandler.Instance)
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, OnInappSuccess); 
				}

				break;
			case e_GAME_STATE.WatchAds:
				if (_btnName == "WatchVideo")
				{
					// The first press sends the ad request and sets the guard. Later presses are
					// ignored until a success clears it.
					if (!watchVideoSetDelay)
					{
						if (ExternalInterfaceHandler.Instance)
						{
							ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds, OnInappSuccess);
						}
						watchVideoSetDelay = true;
					}
				}
				else if (_btnName == "No")
				{
					// Declining the ad shows the level failed page at once, without waiting for
					// the timer.
					OnWatchVideoFailed();
				}
				break;
			case e_GAME_STATE.Rate:
				// Both answers close the popup, and CloseRate puts the state back to
				// LevelComplete.
				if (_btnName == "Yes")
				{
					print(StaticVariables.mGameState);
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate, null);
					CloseRate();
					//Rate
				}
				else if (_btnName == "No")
				{
					CloseRate();
				}
				break;
			case e_GAME_STATE.FeedBack:
				if (_btnName == "Submit")
				{
				}
				else if (_btnName == "Close")
				{
				}
				break;
			case e_GAME_STATE.Share:
				// The cancel button's name is lower-case "cancel", unlike the other names.
				if (_btnName == "Share")
				{
					//share 
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null);
					CloseSharePopup();
				}
				else if (_btnName == "cancel")
				{
					//cancel
					CloseSharePopup();
				}
				break;
			case e_GAME_STATE.Instruction:
				// CloseInstruction moves the state to GamePlay, which is how rescue levels begin
				// play.
				if (_btnName == "Close")
				{
					CloseInstruction();
				}
				break;


		}
	}

	/// <summary>
	/// Forwards the success of the double-reward video to the LevelFailedAnimation on the level
	/// complete page.
	/// </summary>
	public void RewardvideoCallklback()
	{
		obj_LevelCompleted.GetComponent<LevelFailedAnimation>().OnWatchVideoFor2XRewardSuccess();
	}

	void EnableMap()
	{
		obj_Map.SetActive(true);
	}

	/// <summary>
	/// GlovesSelected 0 keeps the default texture. For example, 2 selects _HandTexture[1].
	/// </summary>
	void SetHandBasedOnGlovesSelected()
	{
		int Selection = StaticVariables.GlovesSelected;

		if (Selection > 0)
		{
			_handMat.mainTexture = _HandTexture[Selection - 1];
		}
	}


	/// <summary>
	/// Turns one kill into XP, coins, popups and progress. It then decides whether the level is
	/// complete or the player moves to the next point.
	/// </summary>
	public void OnZombieKilled(float coinToAdd, bool isHeadShot)
	{
		// Each kill adds 100 XP, whatever the coin value is.
		StaticVariables.myXpCount += 100;
		// The gloves bonus adds 50% of the raw value per glove level, and the result is then
		// halved. The next line halves it again. For example, a raw value of 100 with
		// GlovesSelected 2 gives 100 * 2 * 0.5 = 100, then 50.
		coinToAdd = coinToAdd * (1 + 0.5f * StaticVariables.GlovesSelected) * 0.5f;
		coinToAdd = coinToAdd * 0.5f;
		// Any award above 200 is replaced by a random whole number from 150 to 199, since the int
		// overload of Random.Range excludes its upper bound. For example, a raw 1000 with no
		// gloves gives 1000 * 1 * 0.5 = 500, then 250, which is capped.
		if (coinToAdd > 200)
			coinToAdd = Random.Range(150, 200);
		iTotalZombieKilled++;
		iZombieKilledInPosition++;

		// Head shots count toward an achievement, and they show a second popup 0.25 s after the
		// coin popup.
		if (isHeadShot)
		{
			iHeadShotCount++;
			if (iHeadShotCount >= StaticVariables.m_iTotalZombiestoKill)
			{
				iHeadShotCount = StaticVariables.m_iTotalZombiestoKill;
			}

			StaticVariables.ACH_HEadShotCount++;
			if (ZombieAchievementHandler.Instance)
				ZombieAchievementHandler.Instance.CheckForAchievements();

			Invoke("OnHeadShot", 0.25f);
		}
		// The cast truncates, so an award of 37.5 adds 37. An award of 0.25 still passes the float
		// check below and shows "+0".
		iCoinsAdded += (int)coinToAdd;
		if (coinToAdd > 0)
			OnHitShowEffect((int)coinToAdd);

		// Outside a boss fight, completion is checked first so the final kill does not also move
		// the player. Otherwise the player moves once m_iZombiesToKillInPoint kills have been made
		// at the current point.
		if (!StaticVariables.sv_bBossFight)
		{
			if (iTotalZombieKilled >= StaticVariables.m_iTotalZombiestoKill)
			{
				OnLevelComplete();
				//Open level complete page
			}
			else if (iZombieKilledInPosition >= StaticVariables.m_iZombiesToKillInPoint)
			{
				iZombieKilledInPosition = 0;
				StartCoroutine(LevelData.Instance.MovePlayerToNextPoint());
			}
			UpdateZombieTarget();
		}
		else if (StaticVariables.sv_bBossDead)
		{
			StaticVariables.sv_bBossDead = false;
			UpdateZombieTarget();
			Invoke("OnLevelComplete", 1f);
		}
		else
		{
			// Any boss-fight kill while the boss is alive moves the player on at once and skips
			// the progress bar update.
			iZombieKilledInPosition = 0;
			StartCoroutine(LevelData.Instance.MovePlayerToNextPoint());
		}
	}

	/// <summary>
	/// True only when the guns-unlocked string is exactly "11111" and LevelUnlockedState equals
	/// m_iTotalLevels. The failed and complete pages use it to hide their unlock buttons.
	/// </summary>
	public bool UnlockAllLevelsAndGunsPurchased
	{
		get
		{
			bool isGunsUnlocked = false, isLevelsUnlocked = false;

			if (PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked) == "11111")
				isGunsUnlocked = true;
			if (StaticVariables.LevelUnlockedState == StaticVariables.m_iTotalLevels)
				isLevelsUnlocked = true;

			if (isGunsUnlocked && isLevelsUnlocked)
				return true;
			else
				return false;
		}
	}

	/// <summary>
	/// Adds the award to the global coin balance and refreshes the coin labels. It then spawns a
	/// clone of the popup template at the template's position under this object, which is destroyed
	/// after 2 s. The template needs a child Text.
	/// </summary>
	void OnHitShowEffect(int currencyToAdd)
	{
		StaticVariables.CoinValue = StaticVariables.CoinValue + currencyToAdd;
		UpdateCoins();

		GameObject _text = Instantiate(obj_HitMoneyParent, obj_HitMoneyParent.transform.position, Quaternion.identity, this.transform);
		_text.SetActive(true);
		_text.GetComponentInChildren<Text>().text = "+" + currencyToAdd.ToString();
		Destroy(_text, 2);
	}

	/// <summary>
	/// Reuses the coin popup template, hides the first child Image (the coin icon) and shows red
	/// "HEAD SHOT" text instead.
	/// </summary>
	void OnHeadShot()
	{
		GameObject _text = Instantiate(obj_HitMoneyParent, obj_HitMoneyParent.transform.position, Quaternion.identity, this.transform);
		_text.SetActive(true);
		_text.GetComponentInChildren<Image>().enabled = false;
		_text.GetComponentInChildren<Text>().text = "HEAD SHOT";
		_text.GetComponentInChildren<Text>().color = Color.red;
		Destroy(_text, 2);
	}

	/// <summary>
	/// Shows the ammo price as a negative amount using a clone of the second template, which is
	/// also destroyed after 2 s.
	/// </summary>
	void OnBuyAmmoCoins()
	{
		GameObject _text = Instantiate(obj_AmmoBuyMoneyParent, obj_AmmoBuyMoneyParent.transform.position, Quaternion.identity, this.transform);
		_text.SetActive(true);
		_text.GetComponentInChildren<Text>().text = "-" + StaticVariables.i_AmmoPurchaseCost.ToString();
		Destroy(_text, 2);
	}



	/// <summary>
	/// An argument of true reports missing bullets and false reports missing coins. The text is
	/// written only when the panel is hidden, so a message already on screen is not replaced.
	/// Nothing in this class hides the panel.
	/// </summary>
	public void OnBuyBullets(bool isBuyBullets)
	{
		string textToShow = string.Empty;
		if (isBuyBullets)
		{
			textToShow = "Bullets Not Avaliable..";
		}
		else
		{
			textToShow = "Cash Not Avaliable..";
		}

		if (!obj_BuyBulletsParent.activeSelf)
		{
			obj_BuyBulletsParent.SetActive(true);
			obj_BuyBulletsParent.GetComponentInChildren<Text>().text = string.Empty + textToShow;

		}
	}


	/// <summary>
	/// The ratio is the share of the kill target reached, clamped to 0..1, and it drives both the
	/// bar fill and the indicator's x position. For example, with a start x of 100, an end x of 500
	/// and 3 of 12 kills, the ratio is 0.25 and x is 200. In timer levels the target display is
	/// replaced by the timer.
	/// </summary>
	void UpdateZombieTarget()
	{
		if (!StaticVariables.m_bIsTimerGamePlay)
		{
			float ratio = (float)iTotalZombieKilled / StaticVariables.m_iTotalZombiestoKill;
			if (ratio > 1)
				ratio = 1;

			if (ratio < 0)
				ratio = 0;

			float distance = Obj_FillbarEnd.transform.position.x - obj_FillBarStart.transform.position.x;

			distance = (distance * ratio) + obj_FillBarStart.transform.position.x;

			obj_ZombieTargetIndicator.transform.position = new Vector3(distance, obj_ZombieTargetIndicator.transform.position.y, obj_ZombieTargetIndicator.transform.position.z);

			img_TargetZombieBar.fillAmount = ratio;
		}
		else
		{
			Obj_Target.SetActive(false);
			Obj_Timer.SetActive(true);
		}
	}

	/// <summary>
	/// A maxHealth of exactly 200 means no armor. Any higher value treats the part above 200 as
	/// armor, and the health bar is tweened only once the armor is gone. For example, with max 300
	/// and current 250, the armor ratio is 50/100 = 0.5. With max 300 and current 150, the armor
	/// ratio clamps to 0, and the health ratio is (150 - 0) / (300 - 100) = 0.75.
	/// </summary>
	public void HealthProgressBar(float currentHealth, float maxHealth)
	{
		if (maxHealth == 200)
		{
			if (obj_Armor)
				obj_Armor.SetActive(false);

			float ratio = currentHealth / maxHealth;
			if (ratio < 0)
				ratio = 0;

			iTween.ValueTo(gameObject, iTween.Hash("from", spr_HealthProgressBar.fillAmount, "to", ratio, "time", .25f, "easetype", iTween.EaseType.linear, "onupdate", "HealthBarUpdateItween", "onupdatetarget", gameObject));
		}
		else
		{
			float ArmorValue = maxHealth - 200;
			float remArmorValue = currentHealth - 200;

			float ratio = remArmorValue / ArmorValue;

			if (ratio < 0)
				ratio = 0;
			// These clamps run after the armor ratio is computed, so they only affect healthRatio
			// below.
			if (ArmorValue < 0)
				ArmorValue = 0;
			if (remArmorValue < 0)
				remArmorValue = 0;

			iTween.ValueTo(gameObject, iTween.Hash("from", spr_HealthArmorProgressBar.fillAmount, "to", ratio, "time", .25f, "easetype", iTween.EaseType.linear, "onupdate", "HealthArmorBarUpdateItween", "onupdatetarget", gameObject));

			if (ratio == 0)
			{
				float healthRatio = (currentHealth - remArmorValue) / (maxHealth - ArmorValue);
				if (healthRatio < 0)
					healthRatio = 0;
				iTween.ValueTo(gameObject, iTween.Hash("from", spr_HealthProgressBar.fillAmount, "to", healthRatio, "time", .25f, "easetype", iTween.EaseType.linear, "onupdate", "HealthBarUpdateItween", "onupdatetarget", gameObject));
			}

		}
	}

	/// <summary>
	/// Target of the iTween "onupdate" strings. It must stay public, keep its name and take one
	/// float.
	/// </summary>
	public void HealthBarUpdateItween(float value)
	{
		spr_HealthProgressBar.fillAmount = value;
	}
	public void HealthArmorBarUpdateItween(float value)
	{
		spr_HealthArmorProgressBar.fillAmount = value;
	}

	/// <summary>
	/// Heals the player by a third of maximumHitPoints. When script_humanHealth is assigned, it
	/// also refills the civilian to full health, with the bar scale at x = 1. The reduced count is
	/// written back afterwards, and nothing happens when the count is 0.
	/// </summary>
	void OnHealthPackClick()
	{
		int HealthCount = StaticVariables.HealthPackCount;
		if (HealthCount > 0)
		{
			HealthCount = HealthCount - 1;

			StaticVariables.ACH_HealthPackCount++;
			if (ZombieAchievementHandler.Instance)
				ZombieAchievementHandler.Instance.CheckForAchievements();

			if (FPSPlayer.Instance)
				FPSPlayer.Instance.HealPlayer(FPSPlayer.Instance.maximumHitPoints / 3, false);

			if (script_humanHealth)
			{
				script_humanHealth.f_HealthVal = StaticVariables.m_fPeopleHealth;
				script_humanHealth.obj_HealthBar.transform.localScale = new Vector3(script_humanHealth.f_HealthVal /
					StaticVariables.m_fPeopleHealth, 1, 1);
			}
			StaticVariables.HealthPackCount = HealthCount;
			UpdateCountOfPacks();
		}
	}

	/// <summary>
	/// Only spends a grenade, counts it toward achievements and refreshes the labels.
	/// </summary>
	void OnGrenadePackClick()
	{
		int GrenadeCount = StaticVariables.GrenadeCount;
		if (GrenadeCount > 0)
		{
			GrenadeCount = GrenadeCount - 1;

			StaticVariables.ACH_GrenadeCount++;
			if (ZombieAchievementHandler.Instance)
				ZombieAchievementHandler.Instance.CheckForAchievements();

			StaticVariables.GrenadeCount = GrenadeCount;
			UpdateCountOfPacks();
		}
	}

	/// <summary>
	/// Spends a freeze pack and marks the power-up active. It then starts the effect on the
	/// FreezePowerUpScript found in the scene, which must exist when the count is above 0.
	/// </summary>
	void OnFreezePackClick()
	{
		int FreezeCount = StaticVariables.FreezeCount;
		if (FreezeCount > 0)
		{
			FreezeCount = FreezeCount - 1;

			StaticVariables.ACH_FreezeCount++;
			if (ZombieAchievementHandler.Instance)
				ZombieAchievementHandler.Instance.CheckForAchievements();

			StaticVariables.FreezeCount = FreezeCount;
			UpdateCountOfPacks();
			StaticVariables.m_bFreezePowerUp = true;
			//Powerup Logic
			FindObjectOfType<FreezePowerUpScript>().OnEnableFreeze();
		}

	}

	/// <summary>
	/// The distraction effect runs on the DistractionScript attached to the distraction button
	/// itself.
	/// </summary>
	void OnDistractionPackClick()
	{
		int DistractionCount = StaticVariables.DistractionCount;
		if (DistractionCount > 0)
		{
			DistractionCount = DistractionCount - 1;
			StaticVariables.DistractionCount = DistractionCount;
			StaticVariables.m_bDistractionPowerUp = true;
			UpdateCountOfPacks();
			btn_DistractionPack.GetComponent<DistractionScript>().OnEnableDistraction();
		}
	}

	/// <summary>
	/// Refreshes all four counters and greys out any button whose count is 0 or less: half alpha,
	/// no raycasts and the Button disabled. This method never turns a button back on, so a refilled
	/// count does not re-enable it here.
	/// </summary>
	public void UpdateCountOfPacks()
	{

		int HealthCount = StaticVariables.HealthPackCount;
		int DistractionCount = StaticVariables.DistractionCount;
		int FreezeCount = StaticVariables.FreezeCount;
		int GrenadeCount = StaticVariables.GrenadeCount;
		txt_DistractionPackCount.text = string.Empty + DistractionCount;
		txt_grenadePackCount.text = string.Empty + GrenadeCount;
		txt_HealthPackCount.text = string.Empty + HealthCount;
		txt_SlMoPackCount.text = string.Empty + FreezeCount;

		if (DistractionCount <= 0)
		{
			btn_DistractionPack.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			btn_DistractionPack.GetComponent<Image>().raycastTarget = false;
			btn_DistractionPack.GetComponent<Button>().interactable = false;
			btn_DistractionPack.GetComponent<Button>().enabled = false;
		}
		if (HealthCount <= 0)
		{
			btn_HealthPack.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			btn_HealthPack.GetComponent<Image>().raycastTarget = false;
			btn_HealthPack.GetComponent<Button>().interactable = false;
			btn_HealthPack.GetComponent<Button>().enabled = false;
		}
		if (FreezeCount <= 0)
		{
			btn_SlMoPack.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			btn_SlMoPack.GetComponent<Image>().raycastTarget = false;
			btn_SlMoPack.GetComponent<Button>().interactable = false;
			btn_SlMoPack.GetComponent<Button>().enabled = false;
		}
		if (GrenadeCount <= 0)
		{
			btn_grenadePack.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			btn_grenadePack.GetComponent<Image>().raycastTarget = false;
			btn_grenadePack.GetComponent<Button>().interactable = false;
			btn_grenadePack.GetComponent<Button>().enabled = false;
		}
	}


	/// <summary>
	/// Only when the coins cover i_AmmoPurchaseCost is the price deducted and
	/// i_SelectedGun_ReloadAmmo added to the selected gun's store. Gun numbers 1 to 5 are handled.
	/// The new total is then copied to i_SelectedGun_avaAmmo and to the active weapon's ammo.
	/// </summary>
	public void PurchaseAmmo()
	{
		if (StaticVariables.CoinValue >= StaticVariables.i_AmmoPurchaseCost)
		{
			isPurchaseFromButtonClick = false;
			StaticVariables.CoinValue = StaticVariables.CoinValue - StaticVariables.i_AmmoPurchaseCost;

			switch (StaticVariables.i_SelectedGun)
			{
				case 1:
					StaticVariables.Gun1_ammo = StaticVariables.Gun1_ammo + StaticVariables.i_SelectedGun_ReloadAmmo;
					StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun1_ammo;
					break;

				case 2:
					StaticVariables.Gun2_ammo = StaticVariables.Gun2_ammo + StaticVariables.i_SelectedGun_ReloadAmmo;
					StaticVariables.i_SelectedGun_avaAmmo =  StaticVariables.Gun2_ammo;
					break;

				case 3:
					StaticVariables.Gun3_ammo = StaticVariables.Gun3_ammo + StaticVariables.i_SelectedGun_ReloadAmmo;
					StaticVariables.i_SelectedGun_avaAmmo =  StaticVariables.Gun3_ammo;
					break;

				case 4:
					StaticVariables.Gun4_ammo = StaticVariables.Gun4_ammo + StaticVariables.i_SelectedGun_ReloadAmmo;
					StaticVariables.i_SelectedGun_avaAmmo =  StaticVariables.Gun4_ammo;
					break;

				case 5:
					StaticVariables.Gun5_ammo = StaticVariables.Gun5_ammo + StaticVariables.i_SelectedGun_ReloadAmmo;
					StaticVariables.i_SelectedGun_avaAmmo =  StaticVariables.Gun5_ammo;
					break;
			}

			StaticVariables.ACH_AmmoCount++;
			if (ZombieAchievementHandler.Instance)
				ZombieAchievementHandler.Instance.CheckForAchievements();

			UpdateCoins();
			OnBuyAmmoCoins();
			FPSPlayer.Instance.WeaponBehaviorComponent.ammo = StaticVariables.i_SelectedGun_avaAmmo;
		}
		else
		{
			if (isPurchaseFromButtonClick)
			{
				OnBuyBullets(false);
				isPurchaseFromButtonClick = false;
			}
		}
	}

	/// <summary>
	/// Removes one round from the selected gun's store. It does not clamp at zero and does not
	/// update i_SelectedGun_avaAmmo.
	/// </summary>
	public void UpdateAmmoCount()
	{
		switch (StaticVariables.i_SelectedGun)
		{
			case 1:
				StaticVariables.Gun1_ammo--;
				break;

			case 2:
				StaticVariables.Gun2_ammo--;
				break;

			case 3:
				StaticVariables.Gun3_ammo--;
				break;

			case 4:
				StaticVariables.Gun4_ammo--;
				break;

			case 5:
				StaticVariables.Gun5_ammo--;
				break;
		}
	}

	/// <summary>
	/// The pause, failed and complete pages each show their own copy of the balance, so all three
	/// are refreshed together.
	/// </summary>
	public void UpdateCoins()
	{
		txt_CoinsPause.text = string.Empty + StaticVariables.CoinValue;
		txt_CoinsLevelFailed.text = string.Empty + (StaticVariables.CoinValue);
		txt_Coins_LevelWin.text = string.Empty + StaticVariables.CoinValue;

	}

	/// <summary>
	/// Hides the health-pack control on levels where the player must save people.
	/// </summary>
	public void SetButtonsBasedOnSavePeople(bool isSavePeople)
	{
		if (isSavePeople)
		{
			btn_Health.SetActive(false);
		}
		else
		{
			btn_Health.SetActive(true);
		}
	}

	#region Instruction Popup

	void ShowInstruction()
	{
		StaticVariables.mGameState = e_GAME_STATE.Instruction;
		obj_Instruction.SetActive(true);
	}
	#endregion

	#region LevelComplete


	/// <summary>
	/// The leaderboard score is 100 per star, so 12 stars submit 1200.
	/// </summary>
	void Push_leaderBoard()
	{
		int totalScore = StaticVariables.TotalStarCount * 100;
		MyAdsManager.myScript.Push_LB(totalScore);
	}
	#endregion







	#region Rate_FeedBack_and_Share
	void CloseInstruction()
	{
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
		obj_Instruction.SetActive(false);
	}
	/// <summary>
	/// Shown only on levels listed in AdsManager.rateLevels and only while the game is not rated.
	/// The entry animation receives e_GAME_STATE.Rate and a 0.9 delay.
	/// </summary>
	void ShowRatePopup()
	{
		if (AdsManager.Instance.rateLevels.Contains(StaticVariables.m_iCurrentLevel) && !AdsManager.Instance.IsRated)
		{
			obj_Rate.SetActive(true);
			if (AdsManager.Instance.rateMessage != null)
				_RateText.text = "" + AdsManager.Instance.rateMessage;
			StartCoroutine(obj_Rate.GetComponent<PopUpAnimations>().EntryAnimation(e_GAME_STATE.Rate, 0.9f));
		}
	}

	void CloseRate()
	{
		StaticVariables.mGameState = e_GAME_STATE.LevelComplete;
		obj_Rate.SetActive(false);
	}

	void ShowSharePopup()
	{
		// Same rule as the rate popup, using shareLevels and IsShared.
		if (AdsManager.Instance.shareLevels.Contains(StaticVariables.m_iCurrentLevel) && !AdsManager.Instance.IsShared)

		{
			obj_Share.SetActive(true);
			if (AdsManager.Instance.shareMessage != null)
				_ShareText.text = "" + AdsManager.Instance.shareMessage;
			StartCoroutine(obj_Share.GetComponent<PopUpAnimations>().EntryAnimation(e_GAME_STATE.Share, 0.9f));
		}
	}

	void CloseSharePopup()
	{
		StaticVariables.mGameState = e_GAME_STATE.LevelComplete;
		obj_Share.SetActive(false);
	}

	/// <summary>
	/// Runs 2 s after the level complete page appears. Both popups can open on the same level.
	/// </summary>
	void CallShareandRate()
	{
		ShowSharePopup();
		ShowRatePopup();
	}
	#endregion

	#region WatchVideo_LevelFail
	/// <summary>
	/// Puts up the resume-by-video offer and starts its countdown.
	/// </summary>
	void OnWatchVideo()
	{
		StaticVariables.mGameState = e_GAME_STATE.WatchAds;
		obj_WatchAds.SetActive(true);
		SetUnlimitedResumeText();
		StartCoroutine(RunWatchVideoTimer());
	}

	/// <summary>
	/// Each step removes 0.01 of the fill and waits 0.01 s. WaitForSeconds resumes no sooner than
	/// the next frame, so a full bar lasts about 100 frames, roughly 1.7 s at 60 fps. Nothing in
	/// this class refills the image, so a later run that starts at 0 ends at once.
	/// </summary>
	IEnumerator RunWatchVideoTimer()
	{
		while (true)
		{
			if (WatchVideoTimerImage.fillAmount <= 0)
			{
				if (!watchvideoSuccess)
				{
					OnWatchVideoFailed();
					yield break;
				}
				watchvideoSuccess = false;
				obj_WatchAds.SetActive(false);
				yield break;
			}

			WatchVideoTimerImage.fillAmount = WatchVideoTimerImage.fillAmount - (0.01f);
			yield return new WaitForSeconds(0.01f);
		}
	}

	void SetUnlimitedResumeText()
	{
		// A value of 0 leaves both texts as they were set elsewhere. Any other value clears the
		// price and offers a free resume.
		if (StaticVariables.UnlimitedResumes == 0)
		{

		}
		else
		{
			_UnlimitedBuyCost.text = string.Empty;
			_UnlimtedFreeResume.text = "Use Free Resume";
		}
	}

	/// <summary>
	/// Goes straight to the failed page. ShowLevelFailed sets the state to none almost at once.
	/// </summary>
	public void OnLevelFailed()
	{
		StaticVariables.mGameState = e_GAME_STATE.WatchAds;
		mbAdResume = false;
		StartCoroutine(ShowLevelFailed());
	}
	/// <summary>
	/// Offers a video resume first. The failed page follows only if the player declines or the
	/// timer runs out without a success.
	/// </summary>
	public void OnAdLevelFailed()
	{
		StaticVariables.mGameState = e_GAME_STATE.WatchAds;
		mbAdResume = true;
		OnWatchVideo();
	}

	/// <summary>
	/// Hides the gameplay view and fades to black. After 0.25 s it shows the failed page in place
	/// of the ad popup and starts its entry animation, then fades back in 0.05 s later.
	/// </summary>
	IEnumerator ShowLevelFailed()
	{
		obj_GamePlay.SetActive(false);
		OBJ_GUN.SetActive(false);
		obj_Camera.SetActive(true);
		StaticVariables.mGameState = e_GAME_STATE.none;
		FadeIn();
		yield return new WaitForSeconds(0.25f);
		if (EffectsSoundManager.Instance)
		{
			EffectsSoundManager.Instance.PlayLFSound();
		}

		obj_WatchAds.SetActive(false);
		obj_LevelFailed.SetActive(true);
		if (UnlockAllLevelsAndGunsPurchased)
		{
			UnlockAllLevelsBtnInLevelFail.SetActive(false);
		}

		StartCoroutine(obj_LevelFailed.GetComponent<LevelFailedAnimation>().EntryAnimation(e_GAME_STATE.LevelFailed, 0.3f));
		yield return new WaitForSeconds(0.05f);
		FadeOut();
	}
	#endregion

	#region LevelComplete
	public void OnLevelComplete()
	{
		StartCoroutine(ShowLevelCompleted());
	}

	/// <summary>
	/// Advances progression before any UI. If this is the furthest level reached and not the last
	/// one, the next level unlocks. For example, level 5 with LevelUnlockedState 5 and 40 levels
	/// sets it to 6.
	/// </summary>
	IEnumerator ShowLevelCompleted()
	{
		Debug.LogFormat("LEVEL COMPLETE");

		if (StaticVariables.m_iCurrentLevel >= StaticVariables.LevelUnlockedState)
		{
			if (StaticVariables.m_iCurrentLevel < StaticVariables.m_iTotalLevels)
			{
				StaticVariables.LevelUnlockedState = StaticVariables.m_iCurrentLevel + 1;
			}
			else
			{
				StaticVariables.LevelUnlockedState = StaticVariables.LevelUnlockedState;
			}
		}

		// Buttons still act in the current state during these 0.4 s, because the state is set to
		// none only afterwards.
		yield return new WaitForSeconds(0.4f);

		StaticVariables.mGameState = e_GAME_STATE.none;
		yield return new WaitForSeconds(1.25f);

		if (EffectsSoundManager.Instance)
		{
			EffectsSoundManager.Instance.PlayLCSound();
		}
		FadeIn();
		obj_LevelCompleted.SetActive(true);
		obj_GamePlay.SetActive(false);
		OBJ_GUN.SetActive(false);
		obj_Camera.SetActive(true);
		StartCoroutine(obj_LevelCompleted.GetComponent<LevelFailedAnimation>().EntryAnimation(e_GAME_STATE.LevelComplete, 0.5f));

		yield return new WaitForSeconds(0.05f);
		FadeOut();
		// Invoke looks the method up by name, like the other delayed calls.
		Invoke("CallShareandRate", 2f);

		Push_leaderBoard();

		// Hides the unlock offer when everything is already unlocked.
		if (UnlockAllLevelsAndGunsPurchased)
		{
			UnlockAllLevelsBtnInLevelComplete.SetActive(false);

		}


	}
	#endregion

	#region FadeInAndOut
	/// <summary>
	/// Removes any running iTween on the overlay first so the two fades do not drive the alpha at
	/// the same time. The tween runs on the overlay object but sends its updates to this object's
	/// OnFadeValueChange.
	/// </summary>
	public void FadeIn()
	{
		iTween tempTween = _fadeImg.gameObject.GetComponent<iTween>();
		if (tempTween)
		{
			Destroy(tempTween);
		}
		iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 1, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", gameObject));
	}

	public void FadeOut()
	{
		iTween tempTween = _fadeImg.gameObject.GetComponent<iTween>();
		if (tempTween)
		{
			Destroy(tempTween);
		}
		iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 0, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", gameObject));
	}

	/// <summary>
	/// The overlay is always black, and only its alpha changes.
	/// </summary>
	public void OnFadeValueChange(float val)
	{
		alphaVal = val;
		_fadeImg.color = new Color(0, 0, 0, alphaVal);
	}
	#endregion

	#region ClickEvents


	/// <summary>
	/// The scene load starts 0.15 s into the 0.25 s fade. The destination is passed through
	/// str_SceneToLoad, which LoadingPage reads.
	/// </summary>
	public IEnumerator OnRetryClick(float delayTime = 0f)
	{
		StaticVariables.mGameState = e_GAME_STATE.none;

		if (StaticVariables.mGameState == e_GAME_STATE.LevelFailed)
		{
			StaticVariables.str_SceneToLoad = "GunSelection";

		}
		else
		{
			StaticVariables.str_SceneToLoad = "GunSelection";

		}

		yield return new WaitForSeconds(delayTime);

		FadeIn();
		yield return new WaitForSeconds(0.15f);
		SceneManager.LoadScene("LoadingPage");
	}

	/// <summary>
	/// Returns to MenuScene through the loading page.
	/// </summary>
	public IEnumerator OnHomeClick(float delayTime = 0f)
	{
		StaticVariables.mGameState = e_GAME_STATE.none;

		yield return new WaitForSeconds(delayTime);
		FadeIn();
		yield return new WaitForSeconds(0.15f);
		StaticVariables.str_SceneToLoad = "MenuScene";
		SceneManager.LoadScene("LoadingPage");
	}

	/// <summary>
	/// Records LevelComplete as the previous state before loading LevelSelectionScene.
	/// </summary>
	public IEnumerator OnNextClick(float delayTime = 0f)
	{
		//next button call here
		StaticVariables.mPreviousGamstate = e_GAME_STATE.LevelComplete;
		StaticVariables.mGameState = e_GAME_STATE.none;
		yield return new WaitForSeconds(delayTime);
		FadeIn();
		yield return new WaitForSeconds(0.15f);
		StaticVariables.str_SceneToLoad = "LevelSelectionScene";
		SceneManager.LoadScene("LoadingPage");
	}

	public IEnumerator OnGunSelectionClick(float delayTime)
	{
		if (StaticVariables.mGameState == e_GAME_STATE.LevelFailed)
		{
			StaticVariables.str_SceneToLoad = "GunSelection";
		}
		else
		{
			StaticVariables.str_SceneToLoad = "GunSelection";

		}
		StaticVariables.mGameState = e_GAME_STATE.none;
		yield return new WaitForSeconds(delayTime);
		FadeIn();
		yield return new WaitForSeconds(0.15f);

		SceneManager.LoadScene("LoadingPage");
	}
	public IEnumerator OnLevelSelectionc(float delayTime)
	{
		StaticVariables.mGameState = e_GAME_STATE.none;
		yield return new WaitForSeconds(delayTime);
		FadeIn();
		yield return new WaitForSeconds(0.15f);
		StaticVariables.str_SceneToLoad = "LevelSelectionScene";
		SceneManager.LoadScene("LoadingPage");
	}
	#endregion

	#region InAppEvents
	/// <summary>
	/// Callback handed to ExternalInterfaceHandler. It acts on ResumeVideoAds, RewardVideoAds and
	/// UnlockAllLevelsAndUpgrades, and ignores any other state.
	/// </summary>
	public void OnInappSuccess(eBUTTON_CALL_STATE mState)
	{
		//watch video Success
		if (mState == eBUTTON_CALL_STATE.ResumeVideoAds)
		{
			OnVideoViewSuccess();
		}

		//2x Reward Success
		else if (mState == eBUTTON_CALL_STATE.RewardVideoAds)
		{
			RewardvideoCallklback();
		}
		//Unlock More Levels Success
		else if (mState == eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades)
		{
			UnlockAllLevelsAndUpgrades();
		}
	}

	/// <summary>
	/// Sets the star count to 26, unlocks every level and marks both gun sets with "11111". This
	/// makes UnlockAllLevelsAndGunsPurchased true, so both unlock buttons are hidden at once.
	/// </summary>
	public void UnlockAllLevelsAndUpgrades()
	{
		StaticVariables.TotalStarCount = 26;
		StaticVariables.LevelUnlockedState = StaticVariables.m_iTotalLevels;
		StaticVariables.unlockedTotalLevels = 1;
		PlayerPrefs.SetString(StaticVariables.str_GunsUnlocked, "11111");
		PlayerPrefs.SetString(StaticVariables.str_SniperGunsUnlocked, "11111");
		if (UnlockAllLevelsAndGunsPurchased)
		{
			UnlockAllLevelsBtnInLevelComplete.SetActive(false);
			UnlockAllLevelsBtnInLevelFail.SetActive(false);
		}
	}

	public void OnVideoViewSuccess()
	{
		// Setting watchvideoSuccess makes a running RunWatchVideoTimer close the popup quietly
		// instead of showing the failed page.
		watchvideoSuccess = true;
		watchVideoSetDelay = false;
		if (ZombieController.Instance._zombieCharacteristics.mZombieGamePlayMode == ZombieGamePlayMode.KillPlayer)
		{
			// In either game mode, a failure caused by a snipe trigger is handled by restarting
			// through LevelData. Otherwise the player's hit points, or the civilians' health, are
			// refilled in place.
			if (StaticVariables.sv_snipeTriggerFail)
			{
				if (LevelData.Instance)
					StartCoroutine(LevelData.Instance.OnRetryAfterVideo());
			}
			else
			{
				FPSPlayer.Instance.hitPoints = FPSPlayer.Instance.maximumHitPoints;
				Instance.HealthProgressBar(FPSPlayer.Instance.hitPoints, FPSPlayer.Instance.maximumHitPoints);
			}
		}
		else if (ZombieController.Instance._zombieCharacteristics.mZombieGamePlayMode == ZombieGamePlayMode.KillCivilians)
		{
			if (StaticVariables.sv_snipeTriggerFail)
			{
				if (LevelData.Instance)
					StartCoroutine(LevelData.Instance.OnRetryAfterVideo());
			}
			else
			{
				print("game play is different" + ZombieController.Instance._zombieCharacteristics.mZombieGamePlayMode);
				HumanAnimationController Script_Human = ZombieController.Instance._zombieCharacteristics.obj_Civilians.GetComponent<HumanAnimationController>();
				Script_Human.f_HealthVal = StaticVariables.m_fPeopleHealth;
				Script_Human.obj_HealthBar.transform.localScale = new Vector3(Script_Human.f_HealthVal / StaticVariables.m_fPeopleHealth, 1, 1);
			}
		}
		// Play resumes, and if the scene has a ZombieTriggerFail it is told to resume as well.
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
		obj_WatchAds.SetActive(false);
		if (FindObjectOfType<ZombieTriggerFail>() != null)
		{
			FindObjectOfType<ZombieTriggerFail>().ResumeGame();
		}


	}

	void OnWatchVideoFailed()
	{
		//watch vidoefailed 
		StartCoroutine(ShowLevelFailed());
	}
	#endregion

	#region Pause
	/// <summary>
	/// After the click delay it swaps the gameplay view for the menu camera and fades to black.
	/// After 0.25 s it shows the pause page with its toggles synced to the saved settings, then
	/// fades back in.
	/// </summary>
	IEnumerator ShowPausePage(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		obj_GamePlay.SetActive(false);
		OBJ_GUN.SetActive(false);
		obj_Camera.SetActive(true);
		FadeIn();
		yield return new WaitForSeconds(0.25f);
		obj_Pause.SetActive(true);
		SetButtonsBasedOnStateInSettings();
		StartCoroutine(obj_Pause.GetComponent<PopUpAnimations>().EntryAnimation(e_GAME_STATE.Pause, 0.05f));
		yield return new WaitForSeconds(0.05f);
		FadeOut();
	}

	/// <summary>
	/// The state returns to GamePlay only at the end, after the click delay plus 0.4 s, so clicks
	/// made while the page closes are ignored.
	/// </summary>
	IEnumerator ClosePause(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		FadeIn();
		yield return new WaitForSeconds(0.25f);
		obj_Pause.SetActive(false);
		yield return new WaitForSeconds(0.15f);
		FadeOut();
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
		obj_GamePlay.SetActive(true);
		OBJ_GUN.SetActive(true);
		obj_Camera.SetActive(false);
	}

	void OnSoundClick()
	{
		// The state flips between 1 and 0, and any value other than 1 becomes 1. The settings page
		// is redrawn and the effects volume updated.
		if (StaticVariables.SoundState == 1)
		{
			StaticVariables.SoundState = 0;
		}
		else
		{
			StaticVariables.SoundState = 1;
		}
		SetButtonsBasedOnStateInSettings();

		if (EffectsSoundManager.Instance)
		{
			EffectsSoundManager.Instance.SetEffectsVolume(StaticVariables.SoundState);
		}
	}


	void OnMusicClick()
	{
		if (StaticVariables.MusicState == 1)
		{
			StaticVariables.MusicState = 0;
		}
		else
		{
			StaticVariables.MusicState = 1;
		}
		SetButtonsBasedOnStateInSettings();

		if (BGSoundManager.Instance)
		{
			BGSoundManager.Instance.SetBGVolume(StaticVariables.MusicState);
		}
	}

	/// <summary>
	/// AutoBuy only changes the stored flag and its toggle here.
	/// </summary>
	void OnAutoBuyClick()
	{
		if (StaticVariables.AutoBuy == 1)
		{
			StaticVariables.AutoBuy = 0;
		}
		else
		{
			StaticVariables.AutoBuy = 1;
		}

		SetButtonsBasedOnStateInSettings();

	}
	/// <summary>
	/// The new side takes effect at once, because SetButtonsBasedOnStateInSettings ends by
	/// re-laying the controls.
	/// </summary>
	void OnControlsClick()
	{
		if (StaticVariables.RightControlState == 1)
		{
			StaticVariables.RightControlState = 0;
		}
		else
		{
			StaticVariables.RightControlState = 1;
		}
		SetButtonsBasedOnStateInSettings();
	}
	/// <summary>
	/// Shows the On or Off object of each toggle from its saved value, where 1 means on. It then
	/// re-applies the control layout.
	/// </summary>
	void SetButtonsBasedOnStateInSettings()
	{
		if (StaticVariables.SoundState == 1)
		{
			obj_SoundOn.SetActive(true);
			obj_SoundOff.SetActive(false);
		}
		else
		{
			obj_SoundOn.SetActive(false);
			obj_SoundOff.SetActive(true);
		}

		if (StaticVariables.MusicState == 1)
		{
			obj_MusicOn.SetActive(true);
			obj_MusicOff.SetActive(false);
		}
		else
		{
			obj_MusicOn.SetActive(false);
			obj_MusicOff.SetActive(true);
		}

		if (StaticVariables.AutoBuy == 1)
		{
			obj_AutoBuyOn.SetActive(true);
			obj_AutoBuyOff.SetActive(false);
		}
		else
		{
			obj_AutoBuyOn.SetActive(false);
			obj_AutoBuyOff.SetActive(true);
		}
		if (StaticVariables.RightControlState == 1)
		{
			obj_ControlsOn.SetActive(true);
			obj_ControlsOff.SetActive(false);
		}
		else
		{
			obj_ControlsOn.SetActive(false);
			obj_ControlsOff.SetActive(true);
		}
		SetControlsBasedOnSelected();
	}


	/// <summary>
	/// A RightControlState of 1 uses the Rft_ templates and anything else uses Lft_. Only the
	/// anchors and anchoredPosition3D are copied, so each button keeps its own size and pivot.
	/// </summary>
	void SetControlsBasedOnSelected()
	{
		if (StaticVariables.RightControlState == 1)
		{
			btn_DirectionSwipe.GetComponent<RectTransform>().anchorMin = Rft_DirectionSwipe.GetComponent<RectTransform>().anchorMin;
			btn_DirectionSwipe.GetComponent<RectTransform>().anchorMax = Rft_DirectionSwipe.GetComponent<RectTransform>().anchorMax;
			btn_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D = Rft_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Shoot.GetComponent<RectTransform>().anchorMin = Rft_Shoot.GetComponent<RectTransform>().anchorMin;
			btn_Shoot.GetComponent<RectTransform>().anchorMax = Rft_Shoot.GetComponent<RectTransform>().anchorMax;
			btn_Shoot.GetComponent<RectTransform>().anchoredPosition3D = Rft_Shoot.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Grenade.GetComponent<RectTransform>().anchorMin = Rft_Grenade.GetComponent<RectTransform>().anchorMin;
			btn_Grenade.GetComponent<RectTransform>().anchorMax = Rft_Grenade.GetComponent<RectTransform>().anchorMax;
			btn_Grenade.GetComponent<RectTransform>().anchoredPosition3D = Rft_Grenade.GetComponent<RectTransform>().anchoredPosition3D;


			btn_Aim.GetComponent<RectTransform>().anchorMin = Rft_Aim.GetComponent<RectTransform>().anchorMin;
			btn_Aim.GetComponent<RectTransform>().anchorMax = Rft_Aim.GetComponent<RectTransform>().anchorMax;
			btn_Aim.GetComponent<RectTransform>().anchoredPosition3D = Rft_Aim.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Reload.GetComponent<RectTransform>().anchorMin = Rft_Reload.GetComponent<RectTransform>().anchorMin;
			btn_Reload.GetComponent<RectTransform>().anchorMax = Rft_Reload.GetComponent<RectTransform>().anchorMax;
			btn_Reload.GetComponent<RectTransform>().anchoredPosition3D = Rft_Reload.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Health.GetComponent<RectTransform>().anchorMin = Rft_Health.GetComponent<RectTransform>().anchorMin;
			btn_Health.GetComponent<RectTransform>().anchorMax = Rft_Health.GetComponent<RectTransform>().anchorMax;
			btn_Health.GetComponent<RectTransform>().anchoredPosition3D = Rft_Health.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Freeze.GetComponent<RectTransform>().anchorMin = Rft_Freeze.GetComponent<RectTransform>().anchorMin;
			btn_Freeze.GetComponent<RectTransform>().anchorMax = Rft_Freeze.GetComponent<RectTransform>().anchorMax;
			btn_Freeze.GetComponent<RectTransform>().anchoredPosition3D = Rft_Freeze.GetComponent<RectTransform>().anchoredPosition3D;
		}
		else
		{
			btn_DirectionSwipe.GetComponent<RectTransform>().anchorMin = Lft_DirectionSwipe.GetComponent<RectTransform>().anchorMin;
			btn_DirectionSwipe.GetComponent<RectTransform>().anchorMax = Lft_DirectionSwipe.GetComponent<RectTransform>().anchorMax;
			btn_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D = Lft_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Shoot.GetComponent<RectTransform>().anchorMin = Lft_Shoot.GetComponent<RectTransform>().anchorMin;
			btn_Shoot.GetComponent<RectTransform>().anchorMax = Lft_Shoot.GetComponent<RectTransform>().anchorMax;
			btn_Shoot.GetComponent<RectTransform>().anchoredPosition3D = Lft_Shoot.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Grenade.GetComponent<RectTransform>().anchorMin = Lft_Grenade.GetComponent<RectTransform>().anchorMin;
			btn_Grenade.GetComponent<RectTransform>().anchorMax = Lft_Grenade.GetComponent<RectTransform>().anchorMax;
			btn_Grenade.GetComponent<RectTransform>().anchoredPosition3D = Lft_Grenade.GetComponent<RectTransform>().anchoredPosition3D;


			btn_Aim.GetComponent<RectTransform>().anchorMin = Lft_Aim.GetComponent<RectTransform>().anchorMin;
			btn_Aim.GetComponent<RectTransform>().anchorMax = Lft_Aim.GetComponent<RectTransform>().anchorMax;
			btn_Aim.GetComponent<RectTransform>().anchoredPosition3D = Lft_Aim.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Reload.GetComponent<RectTransform>().anchorMin = Lft_Reload.GetComponent<RectTransform>().anchorMin;
			btn_Reload.GetComponent<RectTransform>().anchorMax = Lft_Reload.GetComponent<RectTransform>().anchorMax;
			btn_Reload.GetComponent<RectTransform>().anchoredPosition3D = Lft_Reload.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Health.GetComponent<RectTransform>().anchorMin = Lft_Health.GetComponent<RectTransform>().anchorMin;
			btn_Health.GetComponent<RectTransform>().anchorMax = Lft_Health.GetComponent<RectTransform>().anchorMax;
			btn_Health.GetComponent<RectTransform>().anchoredPosition3D = Lft_Health.GetComponent<RectTransform>().anchoredPosition3D;

			btn_Freeze.GetComponent<RectTransform>().anchorMin = Lft_Freeze.GetComponent<RectTransform>().anchorMin;
			btn_Freeze.GetComponent<RectTransform>().anchorMax = Lft_Freeze.GetComponent<RectTransform>().anchorMax;
			btn_Freeze.GetComponent<RectTransform>().anchoredPosition3D = Lft_Freeze.GetComponent<RectTransform>().anchoredPosition3D;
		}
	}
	#endregion
}
