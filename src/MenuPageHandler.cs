/*
 * Runs the main menu scene. Named button clicks are routed through the shared
 * StaticVariables.mMenuState, and the store, settings, rating and offer panels open and close in
 * delayed coroutines behind a black fade. It also flips the settings toggles and applies the
 * purchase unlocks kept in PlayerPrefs. Before starting a transition, OnButtonClick sets
 * mMenuState to None, so clicks made during the transition match no case until a coroutine sets a
 * state again. FadeIn and FadeOut both tween the one alphaVal through OnFadeValueChange, each
 * starting from the current alpha, so a later fade takes over from an earlier one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuPageHandler : MonoBehaviour
{

	/// <summary>
	/// Static handle to the live menu. Awake sets it, OnEnable sets it again only if it is null,
	/// and OnDisable clears it, so it is null while this object is disabled.
	/// </summary>
	public static MenuPageHandler Instance;
	public Text txt_StoreCoinValuesMenu;
	public Text txt_StoreCoinValuesStore;
	public Text txt_SettingsCoinStore;
	public Text txt_SignIn;
	public Text TitleStore;
	public GameObject _rateButtton;
	public GameObject _BtnPremium;
	public GameObject _BtnUnlockAllLevelsAndGuns;
	public GameObject _StoreParent;

	public GameObject WelcomeBonus;

	public GameObject obj_Store;

	public GameObject RateFirst;
	public GameObject RateSecond;
	public GameObject Offerpage;
	public Text OldCost;
	public Text NewCost;
	public Text TxtOfferContent;



	/// <summary>
	/// Set to true by Claimoffer. This class never reads it.
	/// </summary>
	public bool mbDoneDiscount;

	/// <summary>
	/// Makes AddWelcomeBonus pay out at most once per instance. The flag is not saved, unlike the
	/// "WelcomeBonus" PlayerPrefs key that keeps the panel from showing again.
	/// </summary>
	bool Claimed;



	public GameObject obj_Settings;

	public GameObject obj_SoundOn;
	public GameObject obj_SoundOff;

	public GameObject obj_MusicOn;
	public GameObject obj_MusicOff;

	public GameObject obj_AutoBuyOn;
	public GameObject obj_AutoBuyOff;

	public GameObject obj_ControlsOn;
	public GameObject obj_ControlsOff;


	public Image _fadeImg;
	public GameObject[] Btn_InAppBuy;

	/// <summary>
	/// Current alpha of the fade overlay. It starts at 1 (fully black), so the FadeOut in Awake
	/// uncovers the scene. Each new tween starts from this value, so a fade that is cut off carries
	/// on from where it stopped.
	/// </summary>
	float alphaVal = 1.0f;


	void Awake()
	{
		Instance = this;
		// The first fade runs from alpha 1 down to 0, after FadeOut's 0.1s delay.
		FadeOut ();
	}

	void OnDisable()
	{
		Instance = null;
	}

	public void DisablePremiumBtn()
	{
		// Hides the button only when the "Themebought" key exists. The null check lets scenes
		// without the button call this safely.
		if (_BtnPremium && PlayerPrefs.HasKey("Themebought")) 
		{
			_BtnPremium.SetActive (false);
		}
	}

	public void DisableUnlockAllGunsAndLevelsButton()
	{
		if (_BtnUnlockAllLevelsAndGuns) 
		{
			_BtnUnlockAllLevelsAndGuns.SetActive (false);
		}
	}

	void Start ()
	{ 
		// One-shot flag: it is cleared before the ad call, so the menu ad request fires once per
		// return from pause.
		if (StaticVariables.CameFromPause)
		{
			StaticVariables.CameFromPause = false;
			ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.Menu);
		}

		if (PlayerPrefs.HasKey("Themebought"))
		{
			DisablePremiumBtn ();
		}

		// Staggered calls: the welcome bonus check runs after 0.25s and the sign-in label is
		// refreshed after 0.5s.
		Invoke ("OpenWelcomeBonus", 0.25f);
		Invoke ("CheckForAuthenticationSuccess", 0.5f);
	}

	void OpenWelcomeBonus()
	{
		// The key is written before the panel is shown, so the panel appears only on the first
		// launch, even if the bonus is never claimed.
		if (!PlayerPrefs.HasKey ("WelcomeBonus")) 
		{
			PlayerPrefs.SetInt ("WelcomeBonus", 1);
			WelcomeBonus.SetActive (true);
		}
	}

	void OnEnable()
	{
		if (Instance == null)
		{
			// Set Instance.
			Instance = this;
		}

		// Seeds the theme status as five characters. unlockallPremiumLevel later writes to indexes
		// 3 and 4, which needs at least five characters.
		if (!PlayerPrefs.HasKey(StaticVariables.str_Themeunlockedstatus))
			PlayerPrefs.SetString (StaticVariables.str_Themeunlockedstatus, "10000");

		UpdateCoinData ();


		if (PlayerPrefs.HasKey("Themebought"))
		{
			DisablePremiumBtn ();
		}

		if (UnlockAllLevelsAndGunsPurchased)
		{
			DisableUnlockAllGunsAndLevelsButton ();
		}

		// The rate button stays visible until AdsManager reports the game as rated.
		if (!AdsManager.Instance.IsRated)
		{
			_rateButtton.SetActive (true);
		} 
		else
		{
			_rateButtton.SetActive (false);
		}
	}

	public void CheckForAuthenticationSuccess()
	{
		// Any other stored value shows "Sign In", including a missing key, because GetString then
		// returns an empty string.
		if (PlayerPrefs.GetString ("PlayerAuthenticated") == "Success") 
		{
			txt_SignIn.text = "Sign Out";
		} 
		else
		{
			txt_SignIn.text = "Sign In";
		}
	}

	public void SignInResponse()
	{
		txt_SignIn.text = "Sign Out";
	}

	public void SignOutCall()
	{
		txt_SignIn.text = "Sign In";
	}

	public void UpdateCoinData()
	{
		// The same coin count is written to the menu, store and settings labels so they stay in
		// step.
		txt_StoreCoinValuesMenu.text = "" + StaticVariables.CoinValue;
		txt_StoreCoinValuesStore.text = "" + StaticVariables.CoinValue;
		txt_SettingsCoinStore.text = "" + StaticVariables.CoinValue;
	}

	#region ONBUTTON CLICK

	/// <summary>
	/// /**** Called when any button clicked in the game menu scene ****/
	/// </summary>
	public void OnButtonClick(string _btnName)
	{
		// The meaning of a button name depends on the current state. For example, "cancel" closes
		// the offer in Menu/Offer but closes the rating popups in Rate. In state None, which every
		// transition sets, no case matches and the click only logs and plays a sound.
		Debug.Log (""+StaticVariables.mMenuState+" :: "+_btnName);

		if (EffectsSoundManager.Instance) 
		{
			EffectsSoundManager.Instance.PlayButtonSound ();
		}
		switch (StaticVariables.mMenuState) 
		{
		// Offer shares the Menu branch, so the menu buttons still respond while the offer page is
		// open.
		case e_MENU_STATE.Offer :
		case e_MENU_STATE.Menu :
			if (_btnName == "Play") 
			{
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (GoToLevelSelect (StaticVariables.f_DelayForButtonClick));
				StaticVariables.mPreiviousMenuState = e_MENU_STATE.None;
			}
			else if (_btnName == "Store") 
			{
				// "Store" and "Coin" both set the store handler's page to 3. They differ only in
				// the _StoreParent x offset (0 versus -1326), which shows a different section, and
				// in the title.
				obj_Store.GetComponent<StorePageHandler> ().i_PageToOpen = 3;
				StaticVariables.mMenuState = e_MENU_STATE.None;
				_StoreParent.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
				TitleStore.text = "Store";
				StartCoroutine (ShowStorePage (StaticVariables.f_DelayForButtonClick));
			}
			else if (_btnName == "Coin") 
			{
				obj_Store.GetComponent<StorePageHandler> ().i_PageToOpen = 3;
				StaticVariables.mMenuState = e_MENU_STATE.None;
				_StoreParent.transform.localPosition = new Vector3 (-1326.0f, 0.0f, 0.0f);
				TitleStore.text = "Shop";

				StartCoroutine (ShowStorePage (StaticVariables.f_DelayForButtonClick));
			}

			else if (_btnName == "ratebtn") 
			{
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine(ShowRate1popup(StaticVariables.f_DelayForButtonClick));
			}

			else if (_btnName == "Settings") 
			{
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (ShowSettingsPage (StaticVariables.f_DelayForButtonClick));
			}
			else if (_btnName == "CoinAds") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					// A null callback is passed, so nothing in this class runs when the coin video
					// ends.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds, null);
				}
			}
			else if(_btnName == "SignIn")
			{
				Debug.Log("Sing In");
				if(ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn, 0);
				}
			}
			else if(_btnName == "LB")
			{
				Debug.Log("LB");
				if(ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowLeaderboard, 0);
				}
			}
			else if(_btnName == "AH")
			{
				Debug.Log("AH");
				if(ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowAchievement, 0);
				}
			}
			else if (_btnName == "MoreGames") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames, null);
				}
			}

			else if (_btnName == "Premium") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					// onInAppSuccessCallback is handed over so that a successful purchase comes
					// back here with Premium and unlocks the premium levels.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Premium, onInAppSuccessCallback);
				}
			}
			else if (_btnName == "claim")
			{
				Claimoffer ();
			}
			else if (_btnName == "cancel")
			{
				
				CloseOffer ();
			}
			else if (_btnName == "UnlockEverything") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, onInAppSuccessCallback);
				}
			}
			break;

		case e_MENU_STATE.Store :
			if (_btnName == "Back") 
			{
				// Coins are refreshed only when the store was opened from the menu. Then
				// CloseStore runs, and depending on mPreiviousMenuState either settings or the
				// store at offset 0 is reopened, starting on the same timing as the close, and the
				// previous state is reset to None.
				if (StaticVariables.mPreiviousMenuState == e_MENU_STATE.Menu) 
				{
					UpdateCoinData ();
				}

				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (CloseStore (StaticVariables.f_DelayForButtonClick));

				if(StaticVariables.mPreiviousMenuState == e_MENU_STATE.Settings)
				{
					// CloseStore and ShowSettingsPage run side by side with the same delays, so
					// the store hides and settings appears under the same fade.
					StartCoroutine (ShowSettingsPage (StaticVariables.f_DelayForButtonClick));
					StaticVariables.mPreiviousMenuState = e_MENU_STATE.None;
				}
				if(StaticVariables.mPreiviousMenuState == e_MENU_STATE.Store)
				{
					_StoreParent.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
					StartCoroutine (ShowStorePage (StaticVariables.f_DelayForButtonClick));
					StaticVariables.mPreiviousMenuState = e_MENU_STATE.None;
				}
			}

			else if (_btnName == "CoinAds") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds, null);
				}
			}
			else if (_btnName == "MoreGames") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames, null);
				}
			}
			break;
		case e_MENU_STATE.Settings :
			if (_btnName == "Back") 
			{
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (CloseSettings (StaticVariables.f_DelayForButtonClick));
			}
			else if (_btnName == "Coin") 
			{
				// Closes settings and opens the shop section together. Recording Settings as the
				// previous state makes the store's Back button reopen settings.
				StartCoroutine (CloseSettings (StaticVariables.f_DelayForButtonClick));

				StaticVariables.mMenuState = e_MENU_STATE.None;
				TitleStore.text = "Shop";
				obj_Store.GetComponent<StorePageHandler> ().i_PageToOpen = 3;
				_StoreParent.transform.localPosition = new Vector3 (-1326.0f, 0.0f, 0.0f);
				StartCoroutine (ShowStorePage (StaticVariables.f_DelayForButtonClick));
				StaticVariables.mPreiviousMenuState = e_MENU_STATE.Settings;
			}
			else if (_btnName == "Sound") 
			{
				// Each toggle flips its StaticVariables value and redraws the on/off images right
				// away.
				OnSoundClick ();
			}
			else if (_btnName == "Music") 
			{
				OnMusicClick ();
			}
			else if (_btnName == "AutoBuy") 
			{
				OnAutoBuyClick ();
			}
			else if (_btnName == "Controls") 
			{
				OnControlsClick ();
			}
			else if (_btnName == "MoreGames") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames, null);
				}
			} 
			else if (_btnName == "Promo") 
			{
				if (ExternalInterfaceHandler.Instance)
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.PromoCode, null);
				}
			}

			break;
		case e_MENU_STATE.Rate:
			if (_btnName == "yes")
			{
				print ("Something");
				// The state stays Rate, so the second popup's "rate" and "cancel" buttons are
				// handled by this same case.
				StartCoroutine (ShowRate2popup (0.5f));
			}
			else if (_btnName == "no")
			{
				print (StaticVariables.mMenuState);
				StartCoroutine(closeRate1popup(0.5f));
			}
			else if (_btnName == "rate")
			{
				AdsManager.Instance.RateGame ();
				// The rate button is hidden at once. Close2popup then hides both popups and
				// returns to the Menu state.
				_rateButtton.SetActive (false);
				StartCoroutine(Close2popup(0.5f));
			}
			else if(_btnName == "cancel")
			{
				StartCoroutine(Close2popup(0.5f));
			}
			break;
			
		}

		
	}

	#region StateChangeCall

	/// <summary>
	/// /**** Called when clicked on play in new game menu screen ****/
	/// </summary>
	IEnumerator GoToLevelSelect(float delayTime)
	{
		// Sets None again so that clicks during the load delay are ignored.
		StaticVariables.mMenuState = e_MENU_STATE.None;
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.15f);

		// Players without the "IsTutorialComplete" key go to the first tutorial scene instead of
		// level selection.
		if (PlayerPrefs.HasKey ("IsTutorialComplete")) 
		{
			StaticVariables.str_SceneToLoad = "LevelSelectionScene";
		} 
		else 
		{
			StaticVariables.str_SceneToLoad = "Tutorial_1";
		}
			
		// Loads the "LoadingPage" scene rather than the target; the target is left in
		// StaticVariables.str_SceneToLoad.
		SceneManager.LoadScene ("LoadingPage");
	}

	/// <summary>
	/// /**** Called when store menu clicked****/
	/// </summary>
	IEnumerator ShowStorePage(float delayTime)
	{
		// Timing: click delay, then a 0.25s fade to black that matches FadeIn's tween length. The
		// page is activated while the screen is dark, its EntryAnimation is started with the Store
		// state, and FadeOut starts 0.05s later after its own 0.1s delay.
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		obj_Store.SetActive(true);
		StartCoroutine(obj_Store.GetComponent<StorePageHandler> ().EntryAnimation (e_MENU_STATE.Store , 0.05f));
		yield return new WaitForSeconds (0.05f);
		FadeOut ();

	} 

    IEnumerator ShowRate1popup(float delayTime)
    {
		// Sets Rate so the next clicks go to the Rate case. FadeOut replaces FadeIn after only
		// 0.05s, so the overlay darkens only a little before fading back.
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		RateFirst.SetActive(true);
		StaticVariables.mMenuState = e_MENU_STATE.Rate;
		yield return new WaitForSeconds (0.05f);
		FadeOut ();

    }


	IEnumerator closeRate1popup(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		RateFirst.SetActive(false);
		StaticVariables.mMenuState = e_MENU_STATE.Menu;
		yield return new WaitForSeconds (0.05f);
		FadeOut ();

	}

	IEnumerator ShowRate2popup(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		RateSecond.SetActive(true);
		StaticVariables.mMenuState = e_MENU_STATE.Rate;
		yield return new WaitForSeconds (0.05f);
		FadeOut ();

	}

	IEnumerator Close2popup(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		RateSecond.SetActive (false);
		RateFirst.SetActive (false);
		StaticVariables.mMenuState = e_MENU_STATE.Menu;
		yield return new WaitForSeconds (0.05f);
		FadeOut ();
	}

	/// <summary>
	/// Fills the offer text from MyAdsManager.myScript, plus the buy-button strings for index 2
	/// (OldCost) and index 9 (NewCost). It then sets the Offer state, which the Menu branch
	/// handles.
	/// </summary>
	public IEnumerator ShowOfferPage(float Delay)
	{
		yield return new WaitForSeconds (Delay);
		TxtOfferContent.text = "" + MyAdsManager.myScript.TextMsg_Discount;
		OldCost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
		NewCost.text = "" +ExternalInterfaceHandler.Instance.getStringForBuyButtons(9);
		Offerpage.SetActive (true);
		StaticVariables.mMenuState = e_MENU_STATE.Offer;
	}

	void Claimoffer()
	{
		// mbDoneDiscount is set even when no external handler exists. The offer page is not closed
		// here.
		if (ExternalInterfaceHandler.Instance)
		{
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Discount, null);
		}
		mbDoneDiscount = true;
	}

	public void CloseOffer()
	{
		Offerpage.SetActive (false);
		StaticVariables.mMenuState = e_MENU_STATE.Menu;
	}

	/// <summary>
	/// Fades to black and hides the store without fading back in.
	/// </summary>
	void DelayForShop()
	{
		FadeIn ();
		obj_Store.SetActive (false);
	}

	public void AddWelcomeBonus()
	{
		// Pays 1000 coins at most once per instance. Claimed is set even when AdsManager.Instance
		// is null.
		if (!Claimed)
		{
			if (AdsManager.Instance) 
			{
				AdsManager.Instance.AddCoins (1000, true);
			}
			Claimed = true;
		}
	}

	/// <summary>
	/// /**** Called when close store menu ****/
	/// </summary>
	IEnumerator CloseStore(float delayTime)
	{
		// The Menu state comes back only after the page is hidden and the fade-out has started, so
		// clicks during the close are ignored.
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		obj_Store.SetActive(false);
		yield return new WaitForSeconds (0.05f);
		FadeOut ();

		StaticVariables.mMenuState = e_MENU_STATE.Menu;
	}

	/// <summary>
	/// /**** Called when settings menu clicked****/
	/// </summary>
	IEnumerator ShowSettingsPage(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);

		obj_Settings.SetActive(true);
		// Syncs the on/off images before the entry animation, so the page opens showing the
		// current values.
		SetButtonsBasedOnStateInSettings ();
		StartCoroutine(obj_Settings.GetComponent<SettingsPageScript> ().EntryAnimation (e_MENU_STATE.Settings , 0.05f));
		yield return new WaitForSeconds (0.05f);
		FadeOut ();
	}
	/// <summary>
	/// /**** Called when close settings menu ****/
	/// </summary>
	IEnumerator CloseSettings(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		obj_Settings.SetActive(false);
		yield return new WaitForSeconds (0.05f);
		FadeOut ();

		StaticVariables.mMenuState = e_MENU_STATE.Menu;
	}

	#endregion

	#region SETTINGS_BUTTON_CLICKS

	/// <summary>
	/// ON SOUND CLICK
	/// </summary>
	void OnSoundClick()
	{
		// Any value other than 1 becomes 1, so the state always ends as 0 or 1.
		if (StaticVariables.SoundState == 1) 
		{
			StaticVariables.SoundState = 0;
		} 
		else 
		{
			StaticVariables.SoundState = 1;
		}
		SetButtonsBasedOnStateInSettings ();

		// Play Sound
		if(EffectsSoundManager.Instance)
		{
			// The new 0/1 state is passed straight in as the effects volume.
			EffectsSoundManager.Instance.SetEffectsVolume (StaticVariables.SoundState);
		}
	}

	/// <summary>
	/// ON MUSIC CLICK
	/// </summary>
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

		if (BGSoundManager.Instance) 
		{
			// The new 0/1 state is passed in as the background music volume.
			BGSoundManager.Instance.SetBGVolume (StaticVariables.MusicState);
		}
		SetButtonsBasedOnStateInSettings ();
	}

	/// <summary>
	/// ON AUTO BUY CLICK
	/// </summary>
	void OnAutoBuyClick()
	{
		if (StaticVariables.AutoBuy == 1) 
		{
			StaticVariables.AutoBuy = 0;
		} else 
		{
			StaticVariables.AutoBuy = 1;
		}

		SetButtonsBasedOnStateInSettings ();
	}

	/// <summary>
	/// ON CONTROLS CLICK
	/// </summary>
	void OnControlsClick()
	{
		if (StaticVariables.RightControlState == 1) 
		{
			StaticVariables.RightControlState = 0;
		} else 
		{
			StaticVariables.RightControlState = 1;
		}

		SetButtonsBasedOnStateInSettings ();
	}

	/// <summary>
	/// /**** MANAGE SETTINGS PAGE BUTTONS BASED ON STATE ****/
	/// </summary>
	void SetButtonsBasedOnStateInSettings()
	{
		// Each setting shows exactly one of its on/off objects: "on" only for 1, "off" for every
		// other value.
		if(StaticVariables.SoundState == 1)
		{
			obj_SoundOn.SetActive (true);
			obj_SoundOff.SetActive (false);
		}
		else
		{
			obj_SoundOn.SetActive (false);
			obj_SoundOff.SetActive (true);
		}

		if(StaticVariables.MusicState == 1)
		{
			obj_MusicOn.SetActive (true);
			obj_MusicOff.SetActive (false);
		}
		else
		{
			obj_MusicOn.SetActive (false);
			obj_MusicOff.SetActive (true);
		}

		if(StaticVariables.AutoBuy == 1)
		{
			obj_AutoBuyOn.SetActive (true);
			obj_AutoBuyOff.SetActive (false);
		}
		else
		{
			obj_AutoBuyOn.SetActive (false);
			obj_AutoBuyOff.SetActive (true);
		}

		if(StaticVariables.RightControlState == 1)
		{
			obj_ControlsOn.SetActive (true);
			obj_ControlsOff.SetActive (false);
		}
		else
		{
			obj_ControlsOn.SetActive (false);
			obj_ControlsOff.SetActive (true);
		}
	}

	#endregion

	#endregion

	//** FADE IN CALL
	public void FadeIn()
	{
		// Removes any running iTween on the fade image so that two tweens don't fight over
		// alphaVal.
		iTween oldTween = _fadeImg.gameObject.GetComponent<iTween>();
		if(oldTween) Destroy(oldTween);

		// Tweens from the current alpha to 1 over 0.25s, calling OnFadeValueChange on this object
		// every frame.
		iTween.ValueTo(_fadeImg.gameObject,iTween.Hash("from", alphaVal, "to", 1.0f, "time", 0.25f, 
			"easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", 
			"onupdatetarget", gameObject));
	}

	//** FADE OUT CALL
	public void FadeOut()
	{
		iTween oldTween = _fadeImg.gameObject.GetComponent<iTween>();
		if(oldTween) Destroy(oldTween);

		// Tweens to 0 over 0.5s after a 0.1s delay. Started from alpha 1, the screen is clear
		// about 0.6s later.
		iTween.ValueTo(_fadeImg.gameObject,iTween.Hash("from", alphaVal, "to", 0.0f, "time", 0.5f, 
			"easetype", iTween.EaseType.easeInSine, "onupdate", "OnFadeValueChange", 
			"onupdatetarget", gameObject, "delay", 0.1f));
	}

	//** CALLED WHEN FADE ALPHA VALUE CHANGES
	public void OnFadeValueChange(float val)
	{
		alphaVal = val;
		// The overlay is always black; only its alpha changes.
		_fadeImg.color = new Color(0.0f, 0.0f, 0.0f, alphaVal);
	}

	#region UnlockAllLevels
	public void UnlockAllLevels()
	{
		// Setting LevelUnlockedState to m_iTotalLevels is what UnlockAllLevelsAndGunsPurchased
		// checks.
		StaticVariables.TotalStarCount = 26;
		StaticVariables.LevelUnlockedState = StaticVariables.m_iTotalLevels;
		StaticVariables.unlockedTotalLevels = 1;
	}

	public void UnlockallGun()
	{
		// Five '1' flags, one per gun. The purchased check compares the first string against
		// exactly "11111".
		PlayerPrefs.SetString (StaticVariables.str_GunsUnlocked, "11111");
		PlayerPrefs.SetString (StaticVariables.str_SniperGunsUnlocked, "11111");
	}

	public void unlockallPremiumLevel()
	{
		// Turns on flags 3 and 4 of the theme status. For example, "10000" becomes "10011". The
		// seed from OnEnable makes sure the string has at least five characters.
		string str_UnlockedTheme = PlayerPrefs.GetString (StaticVariables.str_Themeunlockedstatus);

		char[] letters= str_UnlockedTheme.ToCharArray ();

		letters[3] = '1';
		letters[4] = '1';

		str_UnlockedTheme = "";

		// Rebuilds the string one character at a time; the result is the same as new
		// string(letters).
		for(int i=0; i < letters.Length; i++)
		{
			str_UnlockedTheme += "" + letters[i];
		}
		PlayerPrefs.SetString(StaticVariables.str_Themeunlockedstatus, str_UnlockedTheme);
		// Writing "Themebought" before DisablePremiumBtn lets that method's key check pass and
		// hide the button.
		PlayerPrefs.SetInt ("Themebought", 1);
		DisablePremiumBtn ();

	}

	public void UnlockAllLevelsAndUpgrades()
	{
		// Does the same work as UnlockAllLevels plus UnlockallGun, in one call.
		StaticVariables.TotalStarCount = 26;
		StaticVariables.LevelUnlockedState = StaticVariables.m_iTotalLevels;
		StaticVariables.unlockedTotalLevels = 1;

		PlayerPrefs.SetString (StaticVariables.str_GunsUnlocked, "11111");
		PlayerPrefs.SetString (StaticVariables.str_SniperGunsUnlocked, "11111");
	}

	/// <summary>
	/// True only when the gun string is exactly "11111" and LevelUnlockedState equals
	/// m_iTotalLevels. The sniper string is not checked. OnEnable uses it to hide the
	/// unlock-everything button.
	/// </summary>
	public bool UnlockAllLevelsAndGunsPurchased
	{
		get
		{
			bool isGunsUnlocked = false;
			bool isLevelsUnlocked = false;

			if(PlayerPrefs.GetString (StaticVariables.str_GunsUnlocked) == "11111")
			{
				isGunsUnlocked = true;
			}

			if(StaticVariables.LevelUnlockedState == StaticVariables.m_iTotalLevels)
			{
				isLevelsUnlocked = true;
			}

			if (isGunsUnlocked && isLevelsUnlocked) 
			{
				return true;
			}
			else 
			{
				return false;	
			}
		}
	}

	public void onInAppSuccessCallback(eBUTTON_CALL_STATE mState)
	{
		// Only Premium and UnlockAllLevelsAndUpgrades unlock anything; any other state passed back
		// is ignored.
		switch (mState) 
		{
		case eBUTTON_CALL_STATE.Premium:
			{
				unlockallPremiumLevel ();
				break;
			}
		case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
			{
				UnlockAllLevelsAndUpgrades ();
				break;
			}
		}
	}
	#endregion
}
