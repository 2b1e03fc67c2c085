using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Gun selection screen: shows the coins and the unlock-all-guns offer, unlocks every gun, and leads on
/// to the theme picked on the level page or back to that page.
/// </summary>
public class GunSelectionHandler : MonoBehaviour
{
	public static GunSelectionHandler Instance;

	public Text txt_Coins;
	public GameObject btn_UnlockAllGuns;
	public GameObject UnlockAllGuns;

	void OnEnable()
	{
		Instance = this;
		StaticVariables.mMenuState = e_MENU_STATE.GunSelection;
		UpdateCoinData();
		CheckForUnlockAllButton();
		// The offer popup only runs while not every gun is unlocked, on every second entry.
		if (!AllGunsUnlocked)
			Invoke("ShowUnlockAllGunsPopup", 0.5f);
	}

	void ShowUnlockAllGunsPopup()
	{
		UnlockAllGuns.SetActive(StaticVariables.showUnlockAllGunsPopup);
		StaticVariables.showUnlockAllGunsPopup = !StaticVariables.showUnlockAllGunsPopup;
	}

	void OnDisable()
	{
		Instance = null;
	}

	bool AllGunsUnlocked => PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked) == "11111";

	public void UpdateCoinData()
	{
		txt_Coins.text = string.Empty + StaticVariables.CoinValue;
	}

	public void UnlockAllGunbutton()
	{
		PlayerPrefs.SetString(StaticVariables.str_GunsUnlocked, "11111");
		PlayerPrefs.SetString(StaticVariables.str_SniperGunsUnlocked, "11111");
	}

	public void CheckForUnlockAllButton()
	{
		if (AllGunsUnlocked)
			btn_UnlockAllGuns.SetActive(false);
	}

	public void OnButtonClick(string _btnName)
	{
		if (StaticVariables.mMenuState != e_MENU_STATE.GunSelection)
			return;
		if (EffectsSoundManager.Instance)
			EffectsSoundManager.Instance.PlayButtonSound();

		if (_btnName == "Play")
		{
			StaticVariables.mMenuState = e_MENU_STATE.None;
			StaticVariables.str_SceneToLoad = StaticVariables.str_LsSceneSelected;
			SceneManager.LoadScene("LoadingPage");
		}
		else if (_btnName == "Back")
		{
			// The level page opens directly when it sees it was left for gun selection.
			StaticVariables.mMenuState = e_MENU_STATE.None;
			StaticVariables.mPreiviousMenuState = e_MENU_STATE.GunSelection;
			StaticVariables.str_SceneToLoad = "LevelSelectionScene";
			SceneManager.LoadScene("LoadingPage");
		}
	}
}
