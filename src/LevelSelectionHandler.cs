/*
 * Runs the level and theme selection menu. OnEnable uses the previous menu or game state to open
 * either the theme page or the level page. OnButtonClick then handles each button name according
 * to the static menu state. Progress is kept in StaticVariables and PlayerPrefs: one '0'/'1'
 * character per theme records which themes are unlocked, and per-level keys hold saved stars. Page
 * changes run as coroutines that fade a black overlay in, swap pages and fade it out, then set the
 * menu state so clicks go to the page now shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelectionHandler : MonoBehaviour {

	/// <summary>
	/// Set in Awake and OnEnable and cleared in OnDisable, so it is null while this menu is
	/// inactive.
	/// </summary>
	public static LevelSelectionHandler Instance;

	public Text txt_CoinStore;
	public Text txt_CoinLevelSelect;
	public GameObject btn_UnlockAllLevelsButton;
	
	public GameObject[] arr_ScalingObjects;

	[Header ("Level Objects:")]
	public GameObject[] arr_LevelsObjects;
	
	/// <summary>
	/// Indexed by (theme - 1) * 10 + level - 1 in StarGivingCondition, so each theme takes ten
	/// consecutive entries.
	/// </summary>
	public List<LevelDetailsClass> MyLevelDetails;
	 
	/// <summary>
	/// Read three per theme: LevelImagesCHanging picks index (theme - 1) * 3 plus 0, 1 or 2.
	/// </summary>
	public Sprite[] _LevelImagesArray;
	
	public Image LevelDisplayImage;

	public GameObject SliderContent;

	[Header("Theme Selelction")]
	public GameObject[]	arr_ThemeObjects;
	public GameObject[] arr_ScalingObjectsThemes;

	public GameObject LeveleSlectionPage, ThemeSelectionPage,UnlockAllLevels;
	public GameObject _PlayButton;
	public GameObject _BuyButton;
	public GameObject _DicriptionPage;

	/// <summary>
	/// Index 1 marks the selected level or theme button, index 0 every other button.
	/// </summary>
	public Sprite[] ButtonImg;
	/// <summary>
	/// Indexed by theme button position and shown in ThemeDisplayImg for the selected theme.
	/// </summary>
	public Sprite[] ThemeImage;
	
	/// <summary>
	/// One description per theme, shown only once that theme is unlocked.
	/// </summary>
	public string[] StrThemeDiscription;
	public Text mtDiscription;
	public Image ThemeDisplayImg; 

	public GameObject LockImage;
	[Space]
	public Text _mtPremiumText;

	/// <summary>
	/// Working values for LevelImagesCHanging: the theme's first image slot counted from 1, the
	/// zero-based level, and the chosen sprite index.
	/// </summary>
	int miThemNo;
	int MyLevelNo;
	int MyimageNO;

	public Text mtStarcount;

	public GameObject obj_Store;
	/// <summary>
	/// 1 when the store was opened from the theme page, 2 from the level page; CloseStore uses it
	/// to choose which menu state to return to.
	/// </summary>
	int StoreStatus;
	
	/// <summary>
	/// Current alpha of the fade overlay, updated on each tween step so the next fade starts where
	/// the last one stopped; it starts at 1, fully black.
	/// </summary>
	float alphaVal = 1;
	public Image _fadeImg;

	public RectTransform _content;

	[Header ("Star Conditions")]
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	public Text Xp1;
	public Text Xp2;
	public Text Xp3;
	public Text MyGameTime;
	public Text MyTarget;

	/// <summary>
	/// XP thresholds for three, two and one star of the selected level, recomputed by
	/// StarGivingCondition.
	/// </summary>
	int iTotalXp1;
	int iTotalXp2;
	int iTotalXp3;

	int iSavedStar;	

	/// <summary>
	/// Hands _mtPremiumText and the value 8 to MyAdsManager.myScript.Set_InAppPrice; skipped when
	/// the label is not assigned.
	/// </summary>
	void SetpremiumCost()
	{
		if (_mtPremiumText)
			MyAdsManager.myScript.Set_InAppPrice (_mtPremiumText, 8);
	}


	void Awake()
	{


		// A coin value of zero or below is reset to 1000 each time this menu wakes.
		if (StaticVariables.CoinValue <= 0)
			StaticVariables.CoinValue = 1000;
		
		StaticVariables.mMenuState = e_MENU_STATE.LevelSelection;
		
		if (StaticVariables.i_SelectedGun == 0)
			StaticVariables.i_SelectedGun = 1;
		
		Instance = this;
		// With alphaVal still 1, this opens the menu behind a black overlay that clears over 0.5 s
		// after a 0.3 s delay.
		FadeOut ();
	}

	void OnEnable () {
		// Awake runs once, while OnDisable clears Instance on every disable, so re-enabling
		// restores it here.
		if (Instance == null)
			Instance = this;

		SetVisibilityOfUnlockLevelsButton();

		UpdateCoinData ();

		// On first run the unlock string is seeded with theme 1 open and four locked;
		// ThemeUnlockCheck and the purchase methods read and rewrite one character per theme in
		// it.
		if (!PlayerPrefs.HasKey (StaticVariables.str_Themeunlockedstatus)) {
			PlayerPrefs.SetString (StaticVariables.str_Themeunlockedstatus, "10000");
				}
		SetpremiumCost ();
		startingFUnction ();
	}

	void OnDisable()
	{
		Instance = null;
	}

	/// <summary>
	/// Two cases go straight to the level page of the current theme: returning from gun selection,
	/// and returning from a completed level that was not the last. Anything else shows the theme
	/// page.
	/// </summary>
	void startingFUnction()
	{

		if (StaticVariables.mPreiviousMenuState == e_MENU_STATE.GunSelection) {
			SetSceneNameAndValues ();
			StartCoroutine (CloseThemeSelection (StaticVariables.f_DelayForButtonClick));
			StartCoroutine (EntryAnimation (e_MENU_STATE.LevelSelection, 0f));
			// Moves the current level to the highest unlocked one, replacing whatever level was
			// selected before.
			LevelsUnlockCheck ();
		} else if (StaticVariables.mPreviousGamstate==e_GAME_STATE.LevelComplete && StaticVariables.m_iCurrentLevel<StaticVariables.m_iTotalLevels) {
			SetSceneNameAndValues ();
			StarGivingCondition ();
			StartCoroutine (CloseThemeSelection (StaticVariables.f_DelayForButtonClick));
			StartCoroutine (EntryAnimation (e_MENU_STATE.LevelSelection, 0f));
			LevelsUnlockCheck ();
		}else 
			StartCoroutine (ThemeEntryAnimation (e_MENU_STATE.ThemeSelection, 0f));

	}

	/// <summary>
	/// Only hides the unlock-all button once every level is unlocked; nothing here shows it again.
	/// It also refreshes the level buttons so all become playable.
	/// </summary>
	void SetVisibilityOfUnlockLevelsButton()
	{
		if(StaticVariables.LevelUnlockedState == StaticVariables.m_iTotalLevels)
		{
			btn_UnlockAllLevelsButton.SetActive(false);
			LevelsUnlockCheck();
		}
	}
	/// <summary>
	/// Success path of the unlock-all purchase; unlockedTotalLevels = 1 is the flag
	/// LevelsUnlockCheck reads to treat every level as open.
	/// </summary>
	public void UnlockAllLevelsSuccess()
	{
		// Granting all levels also sets the star total to 26, which is above both theme star
		// thresholds (15 and 25).
		StaticVariables.TotalStarCount = 26;
		StaticVariables.LevelUnlockedState = StaticVariables.m_iTotalLevels;
		StaticVariables.unlockedTotalLevels = 1;
		SetVisibilityOfUnlockLevelsButton();
	}
	/// <summary>
	/// Example: LevelUnlockedState 3 with unlockedTotalLevels not 1 makes level 3 current. Buttons
	/// 0 to 2 then read "Level 1" to "Level 3" and are clickable, while the rest read "Locked" and
	/// are disabled.
	/// </summary>
	void LevelsUnlockCheck ()
	{
		if (StaticVariables.unlockedTotalLevels == 1) {
			StaticVariables.m_iCurrentLevel = StaticVariables.m_iTotalLevels;
		} else {
			StaticVariables.m_iCurrentLevel = StaticVariables.LevelUnlockedState;
			
		}
		StarGivingCondition();
		
		ChangeLevelNoColor ();
		
		int i_TotalUnlockedLevels;
		
		if (StaticVariables.unlockedTotalLevels == 1) {
			i_TotalUnlockedLevels = StaticVariables.m_iTotalLevels;
		} else {
			i_TotalUnlockedLevels = StaticVariables.LevelUnlockedState;
		}
		
		for (int i = 0; i < arr_LevelsObjects.Length; i++) {
						if (i < i_TotalUnlockedLevels) {
								arr_LevelsObjects [i].GetComponent<Button> ().interactable = true;
								// Each level button's first child must carry the Text label.
								arr_LevelsObjects [i].transform.GetChild (0).GetComponent<Text> ().text = "Level " + (i + 1).ToString ();
						} else{
				arr_LevelsObjects [i].GetComponent<Button> ().interactable = false;
				arr_LevelsObjects [i].transform.GetChild (0).GetComponent<Text> ().text = "Locked";

		}
		}
	}
	void ChangeLevelNoColor()
	{		
		for (int i = 0; i < arr_LevelsObjects.Length; i++) {
			// Levels are counted from 1 and buttons from 0, hence the - 1.
			if (i == StaticVariables.m_iCurrentLevel - 1) {
				arr_LevelsObjects [i].GetComponent <Image> ().sprite = ButtonImg [1];
			}else
			{
				arr_LevelsObjects [i].GetComponent <Image> ().sprite = ButtonImg [0];
			}
		}
	}

	/// <summary>
	/// Example: theme 2, level 3 gives miThemNo 4, ImageNOData 3 and MyLevelNo 2. Since 2 % 3 is 2
	/// and 2 % 2 is 0, sprite index 4 is shown.
	/// </summary>
	void LevelImagesCHanging()
	{
		miThemNo = (((StaticVariables.m_iCurrentTheme-1) * 3) + 1);
		int ImageNOData = miThemNo - 1;
		MyLevelNo = StaticVariables.m_iCurrentLevel - 1;
		
		if (MyLevelNo % 3 == 0)
			MyimageNO = ImageNOData;
		else if (MyLevelNo % 2 == 0)
			MyimageNO = ImageNOData + 1;
		else if (MyLevelNo % 1 == 0)
			MyimageNO = ImageNOData + 2;
		
		LevelDisplayImage.GetComponent<Image>().sprite = _LevelImagesArray [MyimageNO];
	}

	public void UpdateCoinData () {
		// Prefixing string.Empty turns the integer coin value into text.
		txt_CoinStore.text = string.Empty + StaticVariables.CoinValue;
		txt_CoinLevelSelect.text = string.Empty + StaticVariables.CoinValue;
	}

	/// <summary>
	/// Shows the level page, collapses each scaling object to zero, then pops them back one by one
	/// with a bounce, 0.1 s apart. The menu state is set only after the last pop starts, so earlier
	/// clicks are routed by the previous state.
	/// </summary>
	public IEnumerator EntryAnimation (e_MENU_STATE mState, float delaytime = 0f)
	{

		LevelImagesCHanging ();

		LeveleSlectionPage.SetActive(true);

		for (int  i = 0; i < arr_ScalingObjects.Length; i++) {
			arr_ScalingObjects [i].transform.localScale = Vector3.zero;
		}

		yield return new WaitForSeconds(delaytime);

		for (int i = 0; i < arr_ScalingObjects.Length; i++) {
			iTween.ScaleTo(arr_ScalingObjects [i], iTween.Hash ("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));

			yield return new WaitForSeconds (0.1f);
		}

		StaticVariables.mMenuState = mState;
		
		// While some levels are still locked, the popup toggle runs half a second after the page
		// settles.
		if (StaticVariables.LevelUnlockedState != StaticVariables.m_iTotalLevels) {
			Invoke ("ShowUnlockAllLevelPopup", 0.5f);
		}
	}

	/// <summary>
	/// Flips the static flag on each call, so across entries of the level page the unlock-all popup
	/// alternates between shown and hidden.
	/// </summary>
	void ShowUnlockAllLevelPopup() {
		if(StaticVariables.showUnlockAllLevelsPopup) {
			UnlockAllLevels.SetActive(true);
			StaticVariables.showUnlockAllLevelsPopup = false;
		}
		else {
			StaticVariables.showUnlockAllLevelsPopup = true;
			UnlockAllLevels.SetActive(false);
		}
	}
		
	/// <summary>
	/// Resets the star label, lock image and buy button, then lets PurchaseThemes unlock theme 2 or
	/// 3 by stars before reading the current theme's character. Locked themes above 3 offer Buy.
	/// Locked themes 2 and 3 show their star requirement and darken the preview to about 28% grey.
	/// </summary>
	void ThemeUnlockCheck()
	{
		mtStarcount.text = ": " + StaticVariables.TotalStarCount.ToString ();
		LockImage.SetActive (false);
		_BuyButton.SetActive (false);
		PurchaseThemes ();
		
		ThemeDisplayImg.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		// Example: theme 3 with the string "11000" reads "0", so theme 3 counts as locked.
		if (PlayerPrefs.GetString (StaticVariables.str_Themeunlockedstatus).Substring (StaticVariables.m_iCurrentTheme - 1, 1) == "1") {
			mtDiscription.text = StrThemeDiscription [StaticVariables.m_iCurrentTheme - 1].ToString ();
			_PlayButton.SetActive (true);	
			_BuyButton.SetActive (false);
		} else {
			_PlayButton.SetActive (false);
				if (StaticVariables.m_iCurrentTheme > 3) {
					_BuyButton.SetActive (true);	
				mtDiscription.text = " ";
					LockImage.SetActive (true);	
			} else if (StaticVariables.m_iCurrentTheme == 2) {
				mtDiscription.text = "Collect 15 stars to Unlock this Theme";
				ThemeDisplayImg.GetComponent<Image> ().color = new Color (0.2784314f, 0.2784314f, 0.2784314f, 1f);
			} else if (StaticVariables.m_iCurrentTheme == 3) {
				mtDiscription.text = "Collect 25 stars to Unlock this Theme";
				ThemeDisplayImg.GetComponent<Image> ().color = new Color (0.2784314f, 0.2784314f, 0.2784314f, 1f);
			}
		}
	}
	
	/// <summary>
	/// Only the currently selected theme is written back, so a theme is unlocked by stars when it
	/// is viewed on the theme page, not when the stars are earned.
	/// </summary>
	void PurchaseThemes () {

		// 15 stars open theme 2 and 25 open theme 3, as the descriptions shown ask.
		if (StaticVariables.m_iCurrentTheme == 2 && StaticVariables.TotalStarCount >= 15) {
			string temp = PlayerPrefs.GetString (StaticVariables.str_Themeunlockedstatus);
			// The string is rebuilt character by character after one position is replaced; every
			// other character keeps its value.
			char[] letters = temp.ToCharArray ();
			letters [StaticVariables.m_iCurrentTheme - 1] = '1';
			temp = string.Empty;
			for(int  i =0;i<letters.Length;i++)
				temp = temp + string.Empty + letters [i];
			PlayerPrefs.SetString (StaticVariables.str_Themeunlockedstatus, temp);
		} else {
		}

		if (StaticVariables.m_iCurrentTheme == 3 && StaticVariables.TotalStarCount >= 25) {
			string temp = PlayerPrefs.GetString (StaticVariables.str_Themeunlockedstatus);
			char[] letters = temp.ToCharArray ();
			letters [StaticVariables.m_iCurrentTheme - 1] = '1';
			temp = string.Empty;
			for(int  i =0;i<letters.Length;i++)
				temp = temp + string.Empty + letters [i];
			PlayerPrefs.SetString (StaticVariables.str_Themeunlockedstatus, temp);
		} else {
		}
	}

	/// <summary>
	/// Hands the premium purchase to ExternalInterfaceHandler with onInAppSuccess as the result
	/// callback; nothing happens without a handler instance.
	/// </summary>
	public void PurchsePreimumThemerequest(){

		if (ExternalInterfaceHandler.Instance) {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Premium, onInAppSuccess);
		}
	}


	/// <summary>
	/// Sets indexes 3 and 4 together, opening themes 4 and 5 in one purchase, then refreshes the
	/// page so Play replaces Buy. "Themebought" is set to 1 whatever theme is current.
	/// </summary>
	public void PurchasePremiumTheme()
	{
		if (StaticVariables.m_iCurrentTheme > 3) {
			string temp = PlayerPrefs.GetString (StaticVariables.str_Themeunlockedstatus);
			char[] letters = temp.ToCharArray ();
			letters[3] = '1';
			letters[4] = '1';
			temp = string.Empty;
			for(int  i =0;i<letters.Length;i++)
				temp = temp + string.Empty + letters [i];
			PlayerPrefs.SetString (StaticVariables.str_Themeunlockedstatus, temp);
		}
		PlayerPrefs.SetInt ("Themebought",1);
		
		ThemeUnlockCheck ();
	}
	
	/// <summary>
	/// The selected theme button gets the highlighted sprite, a white label and its preview image;
	/// the others get the normal sprite and a fixed tinted label colour.
	/// </summary>
	void ChangeSelectedButtonColor()
	{		
		for (int i = 0; i < arr_ThemeObjects.Length; i++) {
			if (i == StaticVariables.m_iCurrentTheme - 1) {
				arr_ThemeObjects [i].GetComponent <Image> ().sprite = ButtonImg [1];
				arr_ThemeObjects [i].transform.GetChild (0).GetComponent <Text> ().color = Color.white;
				ThemeDisplayImg.GetComponent <Image> ().sprite = ThemeImage [i];

			}else
			{
				arr_ThemeObjects [i].GetComponent <Image> ().sprite = ButtonImg [0];
				arr_ThemeObjects [i].transform.GetChild (0).GetComponent <Text> ().color = new Color( 255f / 255f, 0.9911111f, 102f/ 255f, 255f / 255f);
			}
		}
	}
	
	/// <summary>
	/// Waits delaytime twice: once before refreshing and showing the page, and again before the
	/// pop-in. On Back from the level page, CloseLevelSelection's fade runs during these waits.
	/// </summary>
	public IEnumerator ThemeEntryAnimation (e_MENU_STATE mState, float delaytime = 0f){
		
		yield return new WaitForSeconds(delaytime);

		ThemeUnlockCheck();

		ThemeSelectionPage.SetActive(true);
		ChangeSelectedButtonColor();

		for (int  i = 0; i < arr_ScalingObjectsThemes.Length; i++) {
			arr_ScalingObjectsThemes [i].transform.localScale = Vector3.zero;
		}
		
		yield return new WaitForSeconds(delaytime);
		
		for (int i = 0; i < arr_ScalingObjectsThemes.Length; i++) {
			iTween.ScaleTo(arr_ScalingObjectsThemes [i], iTween.Hash ("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
			
			yield return new WaitForSeconds (0.1f);
		}
		
		StaticVariables.mMenuState = mState;
	}

	/// <summary>
	/// Fades the overlay to black over 0.25 s, hides the level page behind it, waits 0.05 s, then
	/// starts clearing the overlay.
	/// </summary>
	IEnumerator CloseLevelSelection(float delayTime)
	{
		FadeIn ();
		
		
		yield return new WaitForSeconds (0.25f);
		
		LeveleSlectionPage.SetActive(false);
		
		yield return new WaitForSeconds (0.05f);
		
		FadeOut ();
		
		StaticVariables.mMenuState = e_MENU_STATE.ThemeSelection;
	}

	/// <summary>
	/// Same sequence for the theme page, but it leaves the menu state to the EntryAnimation started
	/// alongside it.
	/// </summary>
	IEnumerator CloseThemeSelection(float delayTime)
	{
		FadeIn ();
		
		
		yield return new WaitForSeconds (0.25f);
		
		ThemeSelectionPage.SetActive(false);
		
		yield return new WaitForSeconds (0.05f);
		
		FadeOut ();
	}
	
	/// <summary>
	/// The same button name means different things in each menu state. While the state is None, as
	/// during transitions, no case matches and clicks are ignored. Unmatched names are parsed as
	/// numbers: a level on the level page, a theme on the theme page. Values of 1000 or more are
	/// ignored, and a non-numeric name makes int.Parse throw FormatException.
	/// </summary>
	public void OnButtonClick (string _btnName) {
		
		if (EffectsSoundManager.Instance) {
			EffectsSoundManager.Instance.PlayButtonSound();
		}
		
		switch (StaticVariables.mMenuState)
		{
		case e_MENU_STATE.LevelSelection:
			if (_btnName == "Back") {
				StartCoroutine (CloseLevelSelection (StaticVariables.f_DelayForButtonClick));
				StartCoroutine (ThemeEntryAnimation (e_MENU_STATE.ThemeSelection, StaticVariables.f_DelayForButtonClick));
			}
						else if (_btnName == "UnlockLevels") {
				if (ExternalInterfaceHandler.Instance) {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, onInAppSuccess);
				}
			}else if (_btnName == "Store") {
				
				// Records the level page as the return target and asks the store to open page 3.
				StoreStatus = 2;
				obj_Store.GetComponent <StorePageHandler>().i_PageToOpen = 3;
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (ShowStorePage (StaticVariables.f_DelayForButtonClick));
			} else if (_btnName == "1500") {
				// Sets level 1500, sniper mode, gun 6 and "Scene 3", then goes straight to the
				// loading page instead of through gun selection.
				StaticVariables.m_iCurrentLevel = 1500;
				StaticVariables.m_bIsSniperGamePlay = true;
				StaticVariables.i_SelectedGun = 6;
				StaticVariables.str_SceneToLoad = "Scene 3";
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (GoToGamePlaySniper (StaticVariables.f_DelayForButtonClick));
			} else if (_btnName == "CoinAds") {
				if (ExternalInterfaceHandler.Instance) {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
				}
			} else if (_btnName == "MoreGames") {
				if (ExternalInterfaceHandler.Instance) {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
				}
			} else if (_btnName == "Play") {
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (GoToGunSelect (StaticVariables.f_DelayForButtonClick));
			}else {
				// Picking a numbered level clears timer mode, then refreshes the highlight, stars
				// and preview without leaving the page.
				StaticVariables.m_bIsTimerGamePlay=false; 
				int MenuLevel = int.Parse (_btnName);
				if (MenuLevel < 1000) {
					StaticVariables.m_iCurrentLevel = MenuLevel;
					ChangeLevelNoColor ();
					StarGivingCondition();
					LevelImagesCHanging ();
				}
			}
			break;
		case e_MENU_STATE.Store:
			if (_btnName == "Back") {
				// The store may have changed coins or unlocked all levels, so both are refreshed
				// before it closes.
				SetVisibilityOfUnlockLevelsButton();
				UpdateCoinData ();
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (CloseStore (StaticVariables.f_DelayForButtonClick));
			} else if (_btnName == "CoinAds") {
				if (ExternalInterfaceHandler.Instance) {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
				}
			} else if (_btnName == "MoreGames") {
				if (ExternalInterfaceHandler.Instance) {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
				}
			}
			break;
		case e_MENU_STATE.ThemeSelection:
			if (_btnName == "Back") {
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (GoToMenuSelect (StaticVariables.f_DelayForButtonClick));
			} else if (_btnName == "CoinAds") {
				if (ExternalInterfaceHandler.Instance) {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
				}
			} else if (_btnName == "MoreGames") {
				if (ExternalInterfaceHandler.Instance) {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
				}
			}else if (_btnName == "Store") {
				StoreStatus = 1;
				
				
				obj_Store.GetComponent <StorePageHandler>().i_PageToOpen = 3;
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine (ShowStorePage (StaticVariables.f_DelayForButtonClick));
			} else if (_btnName == "Play") {
				
				SetSceneNameAndValues();
				StartCoroutine (CloseThemeSelection (StaticVariables.f_DelayForButtonClick));
				StartCoroutine (EntryAnimation (e_MENU_STATE.LevelSelection, 0f));
				LevelsUnlockCheck();
			} else {
				
				int MenuTheme =int.Parse(_btnName);
				if (MenuTheme < 1000) {
					// Re-running the unlock check here can unlock theme 2 or 3 by stars as soon as
					// it is selected.
					StaticVariables.m_iCurrentTheme = MenuTheme;
					ThemeUnlockCheck();
					ChangeSelectedButtonColor();
				}
			}
			break;
		}
	}


	/// <summary>
	/// Receives purchase results from ExternalInterfaceHandler. Coin ads and more games pass null
	/// instead, and any other state is ignored here.
	/// </summary>
	public void onInAppSuccess(eBUTTON_CALL_STATE mState)
	{
		switch (mState)
		{
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			UnlockAllLevelsSuccess();
			break;
		case eBUTTON_CALL_STATE.Premium:
			PurchasePremiumTheme();
			break;
		}
	}

	/// <summary>
	/// Like GoToGunSelect and GoToGamePlaySniper, this blocks input, waits, fades to black for 0.15
	/// s, then loads LoadingPage with str_SceneToLoad naming the target.
	/// </summary>
	IEnumerator GoToMenuSelect (float delayTime) {
		
		StaticVariables.mMenuState = e_MENU_STATE.None;
		yield return new WaitForSeconds (delayTime);

		FadeIn ();
		
		yield return new WaitForSeconds (0.15f);
		
		StaticVariables.str_SceneToLoad = "MenuScene";
		SceneManager.LoadScene ("LoadingPage");
	}

	IEnumerator GoToGunSelect (float delayTime) {

		StaticVariables.mMenuState = e_MENU_STATE.None;
		yield return new WaitForSeconds (delayTime);
		
		FadeIn ();
		
		yield return new WaitForSeconds (0.15f);
		
		StaticVariables.str_SceneToLoad = "GunSelection";
		SceneManager.LoadScene ("LoadingPage");
	}

	IEnumerator GoToGamePlaySniper (float delayTime) {
		
		StaticVariables.mMenuState = e_MENU_STATE.None;
		yield return new WaitForSeconds (delayTime);
		
		FadeIn ();
		
		yield return new WaitForSeconds (0.15f);
		
		// str_SceneToLoad was already set to "Scene 3" in OnButtonClick before this coroutine
		// started.
		SceneManager.LoadScene ("LoadingPage");
	}

	IEnumerator ShowStorePage(float delayTime)
	{
		
		yield return new WaitForSeconds (delayTime);
		
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		
		obj_Store.SetActive (true);
		// The store's own EntryAnimation sets the menu state to Store; the overlay clears after
		// its 0.3 s delay.
		StartCoroutine (obj_Store.GetComponent <StorePageHandler>().EntryAnimation (e_MENU_STATE.Store, 0.05f));
		
		yield return new WaitForSeconds (0.05f);
		
		FadeOut ();
	}
	
	IEnumerator CloseStore(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		
		FadeIn ();
		
		yield return new WaitForSeconds (0.25f);
		
		obj_Store.SetActive (false);
		
		yield return new WaitForSeconds (0.05f);
		
		FadeOut ();
		
		// Returns to the page the store was opened from, as recorded in StoreStatus.
		if (StoreStatus == 1) {
			StaticVariables.mMenuState = e_MENU_STATE.ThemeSelection;
		}else
			StaticVariables.mMenuState = e_MENU_STATE.LevelSelection;
		
	}
	
	/// <summary>
	/// Destroys any running tween on the overlay first so two fades don't compete, then fades to
	/// black from the current alpha in 0.25 s, calling OnFadeValueChange on each step.
	/// </summary>
	public void FadeIn() {
		iTween itw = _fadeImg.gameObject.GetComponent <iTween> ();
		if (itw)
			Destroy (itw);
		iTween.ValueTo(_fadeImg.gameObject, iTween.Hash(
			"from", alphaVal,
			"to", 1,
			"time", 0.25f,
			"easetype", iTween.EaseType.easeOutSine,
			"onupdate", "OnFadeValueChange",
			"onupdatetarget", gameObject
			));
	}
	
	/// <summary>
	/// Clears the overlay from the current alpha over 0.5 s, starting after 0.3 s.
	/// </summary>
	public void FadeOut() {
		iTween itw = _fadeImg.gameObject.GetComponent <iTween> ();
		if (itw)
			Destroy (itw);
		iTween.ValueTo( _fadeImg.gameObject, iTween.Hash(
			"from", alphaVal,
			"to", 0f,
			"time", 0.5f,
			"easetype", iTween.EaseType.easeOutSine,
			"onupdate", "OnFadeValueChange",
			"onupdatetarget", gameObject,
			"delay", .3f
			));
	}
	
	/// <summary>
	/// Keeping alphaVal in step with the overlay lets an interrupted fade resume from the alpha
	/// actually shown.
	/// </summary>
	public void OnFadeValueChange (float val) {
		alphaVal = val;
		
		_fadeImg.color = new Color(0, 0, 0, alphaVal);
	}

	void SetContentPositionBasedOnLevelUnlocked() {

		int idx = StaticVariables.LevelUnlockedState;

		// The layout constants 1021 and 399 below stand in for the content size.
		// Converts the last unlocked button's position into a 0..1 fraction of a 1021×399 area
		// centred on 0. For x = 200: 200/1021+0.5 ≈ 0.696. LevelUnlockedState must be at least 1.
		float anchoredPosX = arr_LevelsObjects [idx-1].GetComponent<RectTransform> ().anchoredPosition.x / 1021 + 0.5f;
		float anchoredPosY = arr_LevelsObjects [idx-1].GetComponent<RectTransform> ().anchoredPosition.y / 399 + 0.5f;


		// Y is flipped after clamping: y = -100 gives 0.249, flipped to 0.751, so content y ≈
		// 299.5; x = 200 gives content x ≈ -710.5.
		anchoredPosX = Mathf.Clamp (anchoredPosX, 0, 1);
		anchoredPosY = 1 - Mathf.Clamp (anchoredPosY, 0, 1);

		_content.anchoredPosition = new Vector2 (anchoredPosX*-1021, anchoredPosY*399);
	}

	/// <summary>
	/// Example: theme 2, level 3 reads MyLevelDetails[12]. A target of 5 gives thresholds of 350,
	/// 250 and 50 XP (target times 70, 50 and 10). A missing key or a saved count outside 1 to 3
	/// leaves all stars hidden.
	/// </summary>
	public void StarGivingCondition()
	{
		Star1.SetActive (false);
		Star2.SetActive (false);
		Star3.SetActive (false);

		int arraryIndex =(StaticVariables.m_iCurrentTheme-1) * 10 + StaticVariables.m_iCurrentLevel;

		int TargetAmount=MyLevelDetails[arraryIndex-1]._Myleveldata.TotalTraget;

		MyGameTime.text=MyLevelDetails[arraryIndex-1]._Myleveldata.TotalTime.ToString();

		iTotalXp1 = TargetAmount * 100 * 70 / 100;

		iTotalXp2 = TargetAmount * 100 * 50 / 100;

		iTotalXp3 = TargetAmount * 100 * 10 / 100;

		Xp1.text = iTotalXp1 + " XP";

		Xp2.text = iTotalXp2 + " XP";

		Xp3.text = iTotalXp3 + " XP";

		// The key appends the theme and level numbers as text to the prefix; theme 2, level 3
		// appends "23".
		if (PlayerPrefs.HasKey (StaticVariables.strXpCountVAl + StaticVariables.m_iCurrentTheme + StaticVariables.m_iCurrentLevel)) {
			iSavedStar = PlayerPrefs.GetInt (StaticVariables.strXpCountVAl + StaticVariables.m_iCurrentTheme + StaticVariables.m_iCurrentLevel);
		} else {
			iSavedStar = 0;
		}

		if (iSavedStar == 3) {
			Star1.SetActive (true);
			Star2.SetActive (true);
			Star3.SetActive (true);
		} else if (iSavedStar == 2) {
			Star1.SetActive (true);
			Star2.SetActive (true);
			Star3.SetActive (false);
		} else if (iSavedStar == 1) {
			Star1.SetActive (true);
			Star2.SetActive (false);
			Star3.SetActive (false);
		} 
				
	}

	/// <summary>
	/// Example: theme 2 stores "Theme_2" as the selected scene name.
	/// </summary>
	public void SetSceneNameAndValues()
	{
		int themeno=StaticVariables.m_iCurrentTheme;
		StaticVariables.str_LsSceneSelected="Theme_"+themeno;

	}

}
