/*
 * In-app store page. When enabled it fills price labels from ExternalInterfaceHandler and hides
 * unlock buttons for content already owned. Two store pages sit side by side under StoreParent,
 * and next and prev slide it between local x 0 and -1000. Purchase buttons go through
 * ExternalInterfaceHandler.OnExternalCallFromGame with onInAppSuccessCallback. That callback
 * grants the item through StaticVariables or PlayerPrefs, rechecks which buttons to show, and
 * refreshes coins on whichever menu, level selection or gun selection handler exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static ShopHandler myScript;
    public GameObject StoreParent;
    public int iStorePageNo;
    public GameObject   obj_Consumables,
                        obj_NonConsumables,
                        obj_Next,
                        obj_Prev,
                        btn_UnlockLevels, 
                        btn_UnlockGuns,
                        btn_UnlockAll,
                        btn_NoAds;

    public Text   txt_Pack1Cost,
                  txt_Pack2Cost,
                  txt_Pack3Cost, 
                  txt_Pack4Cost,
                  txt_Pack5Cost,
                  txt_NoAds,
                  txt_Levels,
                  txt_Guns,
                  txt_LevelsGuns;


    /// <summary>
    /// True means the consumables page is shown, with StoreParent at local x 0.
    /// </summary>
    bool isConsumable = true;
    // Use this for initialization
    void OnEnable()
    {
        SetButtonCost();
        CheckForButtonVisibility();
    }

    void Awake()
    {
        myScript = this;
    }

    /// <summary>
    /// Slides StoreParent over 0.5 s and shows only the arrow that leads to the other page: Next on
    /// the consumables page and Prev on the other.
    /// </summary>
    void SetStoreBasedOnSelected()
    {
        obj_Next.SetActive(false);
        obj_Prev.SetActive(false);
        if (isConsumable)
        {
            iTween.MoveTo(StoreParent,iTween.Hash("x",0,"time",0.5f,"islocal",true));
            obj_Next.SetActive(true);
        }
        else
        {
            iTween.MoveTo(StoreParent,iTween.Hash("x",-1000,"time",0.5f,"islocal",true));
            obj_Prev.SetActive(true);
        }
    }
    /// <summary>
    /// Each label is paired with a product index for getStringForBuyButtons: 0 levels, 1 guns, 2
    /// levels and guns, and 3 to 7 for coin packs 1 to 5.
    /// </summary>
    void SetButtonCost()
    {

        txt_Pack1Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
        txt_Pack2Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(4);
        txt_Pack3Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(5);
        txt_Pack4Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(6);
        txt_Pack5Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(7);
        txt_Levels.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(0);
        txt_Guns.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
        txt_LevelsGuns.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);

    }

    /// <summary>
    /// Guns count as owned only when the stored string equals "11111", which is the value the
    /// purchase callback writes. Levels count as owned when LevelUnlockedState equals
    /// m_iTotalLevels. This method only ever hides buttons and never shows them again, and Unlock
    /// All is hidden only when both are owned.
    /// </summary>
    public void CheckForButtonVisibility()
    {
        bool isGunsunlocked = false, isLevelUnlocked = false;

        if (PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked) == "11111")
        {
            isGunsunlocked = true;
        }

        if (StaticVariables.LevelUnlockedState == StaticVariables.m_iTotalLevels)
        {
            isLevelUnlocked = true;
        }
        if (isGunsunlocked)
        {
            btn_UnlockGuns.SetActive(false);
        }
        if (isLevelUnlocked)
        {
            btn_UnlockLevels.SetActive(false);
        }

        if (isGunsunlocked && isLevelUnlocked)
        {
            btn_UnlockAll.SetActive(false);
        }
    }

    /// <summary>
    /// Names are compared exactly, and an unknown name only plays the click sound. Watch asks for a
    /// rewarded video with a null callback, so this class grants nothing for it.
    /// </summary>
    public void onButtonClick(string _btnName) 
    {
        if (EffectsSoundManager.Instance)
        {
            EffectsSoundManager.Instance.PlayButtonSound();
        }
        if (_btnName == "next")
        {
            isConsumable = false;
            SetStoreBasedOnSelected();
        }
        else if (_btnName == "prev")
        {
            isConsumable = true;
            SetStoreBasedOnSelected();
        }
        else if (_btnName == "Watch")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, null);
            }
        }
        else if (_btnName == "Buy1")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack1, onInAppSuccessCallback);
            }
        }
        else if (_btnName == "Buy2")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack2, onInAppSuccessCallback);
            }
        }
        else if (_btnName == "Buy3")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack3, onInAppSuccessCallback);
            }
        }
        else if (_btnName == "Buy4")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack4, onInAppSuccessCallback);
            }
        }
        else if (_btnName == "Buy5")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack5, onInAppSuccessCallback);
            }
        }
        else if (_btnName == "levels")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, onInAppSuccessCallback);
            }
        }
        else if (_btnName == "guns")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, onInAppSuccessCallback);
            }
        }
        else if (_btnName == "all")
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, onInAppSuccessCallback);
            }
        }

    }

    /// <summary>
    /// Refreshes coins on the first handler that exists, checked in the order menu, level
    /// selection, gun selection. Only one handler is updated, even if several exist.
    /// </summary>
    public void OnShopSuccess()
    {
        if (MenuPageHandler.Instance)
        {
            MenuPageHandler.Instance.UpdateCoinData();
        }
        else if (LevelSelectionHandler.Instance)
        {
            LevelSelectionHandler.Instance.UpdateCoinData();
        }
        else if (GunSelectionHandler.Instance)
        {
            GunSelectionHandler.Instance.UpdateCoinData();
        }
    }

    public void onInAppSuccessCallback(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            
            // Sets TotalStarCount to 26, marks every level unlocked, and sets the
            // unlockedTotalLevels flag to 1.
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                StaticVariables.TotalStarCount = 26;
                StaticVariables.LevelUnlockedState = StaticVariables.m_iTotalLevels;

                StaticVariables.unlockedTotalLevels = 1;
                break;
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                // Both gun lists are written as "11111", the value CheckForButtonVisibility
                // compares against.
                PlayerPrefs.SetString(StaticVariables.str_GunsUnlocked, "11111");
                PlayerPrefs.SetString(StaticVariables.str_SniperGunsUnlocked, "11111");
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                StaticVariables.TotalStarCount = 26;
                StaticVariables.LevelUnlockedState = StaticVariables.m_iTotalLevels;
                StaticVariables.unlockedTotalLevels = 1;

                PlayerPrefs.SetString(StaticVariables.str_GunsUnlocked, "11111");
                PlayerPrefs.SetString(StaticVariables.str_SniperGunsUnlocked, "11111");
                break;
            // The discount grants exactly what UnlockAllUpgrades grants.
            case eBUTTON_CALL_STATE.Discount:
                PlayerPrefs.SetString(StaticVariables.str_GunsUnlocked, "11111");
                PlayerPrefs.SetString(StaticVariables.str_SniperGunsUnlocked, "11111");
                break;
            // Each coin pack adds its configured amount to CoinValue. Any state with no case here
            // changes nothing, but still runs the recheck and refresh below.
            case eBUTTON_CALL_STATE.CoinPack1:
                StaticVariables.CoinValue += StaticVariables.i_Store1Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack2:
                StaticVariables.CoinValue += StaticVariables.i_Store2Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack3:
                StaticVariables.CoinValue += StaticVariables.i_Store3Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack4:
                StaticVariables.CoinValue += StaticVariables.i_Store4Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack5:
                StaticVariables.CoinValue += StaticVariables.i_Store5Coin;
                break;
           
        }

        // Rechecked after granting so that buttons for what was just bought disappear. The coin
        // refresh then follows the same first-found order as OnShopSuccess.
        CheckForButtonVisibility();

        if (MenuPageHandler.Instance)
        {
            MenuPageHandler.Instance.UpdateCoinData();
        }
        else if (LevelSelectionHandler.Instance)
        {
            LevelSelectionHandler.Instance.UpdateCoinData();
        }
        else if (GunSelectionHandler.Instance)
        {
            GunSelectionHandler.Instance.UpdateCoinData();
        }
    }
}
