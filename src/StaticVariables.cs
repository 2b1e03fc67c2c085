/*
 * Holds game-wide state as static members and keeps player progress in PlayerPrefs. The plain
 * static fields, such as game and menu state, kill targets, boss and power-up flags, last only for
 * the running session and are written by scripts such as LevelData. Each property reads or writes
 * PlayerPrefs on every access, using a key and a default that is returned while the key is absent,
 * so coins, consumables, ammo, unlocks, settings and achievement counters survive restarts. The
 * remaining integers are prices, video counts and upgrade costs, set here in code and read by the
 * shop and upgrade logic.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class StaticVariables
{

    /// <summary>
    /// BELOW ARE THE VARIABLES, WHICH ARE SAVED IN BUILD AND IS STATIC, SO WILL NOT CHANGE EVEN IF THE INSTANCES OF DIFF CLASSES ARE DESTROYED.
    /// SO IF ENY VARIABLE HAS TO BE SHARED BETWEEN DIFFERENT CLASSES, IT IS GOOD TO USED IT AS STATIC.
    /// BUT DO MAKE SURE NOT TO USE TOO MANY STATIC VARIABLES SINCE IT OCCUPIES SPACE UNTIL THE GAME IS RUNNING. SO DONT USE TOO MANY STATIC VARIABLES. 
    /// </summary>

    public static e_GAME_STATE mGameState = e_GAME_STATE.GamePlay;
    /// <summary>
    /// These four state fields have no initializer, so they start as their enum's value 0, unlike
    /// mGameState, which starts as GamePlay.
    /// </summary>
    public static e_MENU_STATE mMenuState;
    public static e_GAME_MODE mGameMode;
    public static e_MENU_STATE mPreiviousMenuState;
    public static e_GAME_STATE mPreviousGamstate;

    /// <summary>
    /// Both scene names start as the level selection scene.
    /// </summary>
    public static string str_SceneToLoad = "LevelSelectionScene";
    public static string str_LsSceneSelected = "LevelSelectionScene";
    public static bool m_bThrowGrenade;
    public static bool m_bFreezePowerUp;
    public static bool m_bDistractionPowerUp;
    public static bool m_bAim;
    /// <summary>
    /// Read by LevelData.FadeInToResetPosition to place the player at a move waypoint instead of
    /// the character point.
    /// </summary>
    public static bool sv_bBossFight = false;
    public static bool sv_bBossDead;
    public static bool sv_snipeTriggerFail = false;

    public static float m_fFreezeTime = 10f;
    public static float m_fDistractionTime = 20f;
    /// <summary>
    /// LevelData.Start overwrites this from i_TotalZombieTarget, so 1 holds only until a stage
    /// starts.
    /// </summary>
    public static int m_iTotalZombiestoKill = 1;
    /// <summary>
    /// The target for the active position only. LevelData rewrites it on start, on each move and on
    /// each retry.
    /// </summary>
    public static int m_iZombiesToKillInPoint = 1;
    /// <summary>
    /// LevelData copies f_CiviliansHealth of the current point here.
    /// </summary>
    public static float m_fPeopleHealth = 200f;

    public static int m_iCurrentLevel = 1;
    /// <summary>
    /// Appended to the key of LevelUnlockedState, so it must be set before that property is read or
    /// written.
    /// </summary>
    public static int m_iCurrentTheme = 1;
    public static int m_iTotalLevels = 10;
    public static bool m_bIsTimerGamePlay = false;
    public static bool m_bIsSniperGamePlay = false;
    public static bool sv_sniperGun = false;
    public static bool showUnlockAllLevelsPopup = false;
    public static bool showUnlockAllGunsPopup = false;

    public static bool CameFromPause = false;


    #region VALUES TO BE SAVED LOCALLY
    /// <summary>
    /// The key is public, but CoinValue is the only member here that reads or writes it. A new save
    /// reads 100100100.
    /// </summary>
    public static string str_CoinsAvaliable = "Zombie_Coins";
    /// <summary>
    /// Nothing is cached: each get reads PlayerPrefs and each set writes it. PlayerPrefs.Save is
    /// not called here, so writes reach disk whenever Unity saves preferences.
    /// </summary>
    public static int CoinValue
    {
        get
        {
            return PlayerPrefs.GetInt(str_CoinsAvaliable, 100100100);
        }
        set
        {
            PlayerPrefs.SetInt(str_CoinsAvaliable, value);
        }
    }

    /// <summary>
    /// Health, distraction, grenade and freeze counts each default to 5 on a new save.
    /// </summary>
    private static string str_HealthConsumableAvaliable = "Zombie_HealthConsumable";
    public static int HealthPackCount
    {
        get
        {
            return PlayerPrefs.GetInt(str_HealthConsumableAvaliable, 5);
        }
        set
        {
            PlayerPrefs.SetInt(str_HealthConsumableAvaliable, value);
        }
    }

    private static string str_DistactionConsumableAvaliable = "Zombie_DistractionConsumable";
    public static int DistractionCount
    {
        get
        {
            return PlayerPrefs.GetInt(str_DistactionConsumableAvaliable, 5);
        }
        set
        {
            PlayerPrefs.SetInt(str_DistactionConsumableAvaliable, value);
        }
    }

    private static string str_GrenadeConsumableAvaliable = "Zombie_GrenadeConsumable";
    public static int GrenadeCount
    {
        get
        {
            return PlayerPrefs.GetInt(str_GrenadeConsumableAvaliable, 5);
        }
        set
        {
            PlayerPrefs.SetInt(str_GrenadeConsumableAvaliable, value);
        }
    }


    private static string str_FreezeConsumableAvaliable = "Zombie_FreezeConsumable";
    public static int FreezeCount
    {
        get
        {
            return PlayerPrefs.GetInt(str_FreezeConsumableAvaliable, 5);
        }
        set
        {
            PlayerPrefs.SetInt(str_FreezeConsumableAvaliable, value);
        }
    }


    /// <summary>
    /// Armor and gloves selections default to 0 while no value is saved.
    /// </summary>
    public static int ArmorSelected
    {
        get
        {
            return PlayerPrefs.GetInt("ArmorSelected_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ArmorSelected_Zombie", value);
        }
    }
    public static int GlovesSelected
    {
        get
        {
            return PlayerPrefs.GetInt("GlovesSelected_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("GlovesSelected_Zombie", value);
        }
    }

    /// <summary>
    /// Ten ammo properties, each with its own key and each defaulting to 0. There is no indexed
    /// access, so code that picks a gun by number must choose the matching property.
    /// </summary>
    public static int Gun1_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun1Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun1Ammo_Zombie", value);
        }
    }
    public static int Gun2_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun2Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun2Ammo_Zombie", value);
        }
    }
    public static int Gun3_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun3Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun3Ammo_Zombie", value);
        }
    }
    public static int Gun4_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun4Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun4Ammo_Zombie", value);
        }
    }
    public static int Gun5_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun5Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun5Ammo_Zombie", value);
        }
    }
    public static int Gun6_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun6Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun6Ammo_Zombie", value);
        }
    }
    public static int Gun7_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun7Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun7Ammo_Zombie", value);
        }
    }
    public static int Gun8_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun8Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun8Ammo_Zombie", value);
        }
    }
    public static int Gun9_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun9Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun9Ammo_Zombie", value);
        }
    }
    public static int Gun10_ammo
    {
        get
        {
            return PlayerPrefs.GetInt("Gun10Ammo_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gun10Ammo_Zombie", value);
        }
    }

    /// <summary>
    /// The key has m_iCurrentTheme appended, so each theme keeps its own count. For example, theme
    /// 2 uses LevelsUnlocked_Zombie2. The default of 1 leaves one level open per theme.
    /// </summary>
    public static int LevelUnlockedState
    {
        get
        {
            return PlayerPrefs.GetInt("LevelsUnlocked_Zombie" + m_iCurrentTheme, 1);
        }
        set
        {
            PlayerPrefs.SetInt("LevelsUnlocked_Zombie" + m_iCurrentTheme, value);
        }
    }
    /// <summary>
    /// Unlike LevelUnlockedState, this uses one key for all themes and defaults to 0.
    /// </summary>
    public static int unlockedTotalLevels
    {
        get
        {
            return PlayerPrefs.GetInt("unlockedLevelsTotal", 0);
        }
        set
        {
            PlayerPrefs.SetInt("unlockedLevelsTotal", value);
        }
    }
    /// <summary>
    /// The theme count defaults to 1, and its key does not depend on m_iCurrentTheme.
    /// </summary>
    public static int ThemeUnlockedState
    {
        get
        {
            return PlayerPrefs.GetInt("ThemeUnlocked_Zombie", 1);
        }
        set
        {
            PlayerPrefs.SetInt("ThemeUnlocked_Zombie", value);
        }
    }

    /// <summary>
    /// The star total starts at 1, not 0, on a new save.
    /// </summary>
    public static int TotalStarCount
    {
        get
        {
            return PlayerPrefs.GetInt("StarCount_Zombie", 1);
        }
        set
        {
            PlayerPrefs.SetInt("StarCount_Zombie", value);
        }
    }

    /// <summary>
    /// Sound and music both default to 1.
    /// </summary>
    public static int SoundState
    {
        get
        {
            return PlayerPrefs.GetInt("SoundState_Zombie", 1);
        }
        set
        {
            PlayerPrefs.SetInt("SoundState_Zombie", value);
        }
    }
    public static int MusicState
    {
        get
        {
            return PlayerPrefs.GetInt("MusicState_Zombie", 1);
        }
        set
        {
            PlayerPrefs.SetInt("MusicState_Zombie", value);
        }
    }

    /// <summary>
    /// AutoBuy defaults to 0, and RightControlState defaults to 1.
    /// </summary>
    public static int AutoBuy
    {
        get
        {
            return PlayerPrefs.GetInt("AutoBuy_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("AutoBuy_Zombie", value);
        }
    }
    public static int RightControlState
    {
        get
        {
            return PlayerPrefs.GetInt("Controls_Zombie", 1);
        }
        set
        {
            PlayerPrefs.SetInt("Controls_Zombie", value);
        }
    }
    /// <summary>
    /// The normal and sniper gun selections use separate keys and both default to 1.
    /// </summary>
    public static int i_SelectedGun
    {
        get
        {
            return PlayerPrefs.GetInt("SelectedGun_Zombie", 1);
        }
        set
        {
            PlayerPrefs.SetInt("SelectedGun_Zombie", value);
        }
    }

    public static int i_SniperSelectedGun
    {
        get
        {
            return PlayerPrefs.GetInt("SelectedSniperGun_Zombie", 1);
        }
        set
        {
            PlayerPrefs.SetInt("SelectedSniperGun_Zombie", value);
        }
    }

    /// <summary>
    /// Defaults to 0 while no value is saved.
    /// </summary>
    public static int UnlimitedResumes
    {
        get
        {
            return PlayerPrefs.GetInt("UnlimitedResumes_Zombie", 0);
        }
        set
        {
            PlayerPrefs.SetInt("UnlimitedResumes_Zombie", value);
        }
    }
    /// <summary>
    /// The five achievement counters each default to 0 and keep separate keys.
    /// </summary>
    public static int ACH_HEadShotCount
    {
        get
        {
            return PlayerPrefs.GetInt("Achievement_HEadShot", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Achievement_HEadShot", value);
        }
    }

    public static int ACH_GrenadeCount
    {
        get
        {
            return PlayerPrefs.GetInt("Achievement_Grenade", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Achievement_Grenade", value);
        }
    }
    public static int ACH_FreezeCount
    {
        get
        {
            return PlayerPrefs.GetInt("Achievement_Freeze", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Achievement_Freeze", value);
        }
    }

    public static int ACH_HealthPackCount
    {
        get
        {
            return PlayerPrefs.GetInt("Achievement_HealthPack", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Achievement_HealthPack", value);
        }
    }

    public static int ACH_AmmoCount
    {
        get
        {
            return PlayerPrefs.GetInt("Achievement_Ammo", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Achievement_Ammo", value);
        }
    }
    //BUY PACKS 
    public static int i_HealthConsumableCost = 5200;
    /// <summary>
    /// Prices for the four consumables whose counts are stored above.
    /// </summary>
    public static int i_DistactionConsumableCost = 3325;
    public static int i_GrenadeConsumableCost = 4500;
    public static int i_FreezeConsumableCost = 3600;

    #endregion

    #region UPGRADES
    /// <summary>
    /// str_SelectedGunUpgrade and str_SelectedSniperGunUpgrade hold the same key string, so values
    /// stored through either name share one PlayerPrefs entry.
    /// </summary>
    public static string str_GunsUnlocked = "Zombie_GunStatus", str_SniperGunsUnlocked = "Zombie_SniperGunStatus", str_SelectedGunUpgrade = "Zombie_GunUpgradeState", str_SelectedSniperGunUpgrade = "Zombie_GunUpgradeState";
    public static string str_Themeunlockedstatus = "UnlockedThemestatus";

    /// <summary>
    /// These are only key names; no member here reads or writes PlayerPrefs with them, and
    /// myXpCount itself resets to 100 on every launch.
    /// </summary>
    public static string str_VideoToWatch = "Str_VideoToWatch";

    public static int myXpCount = 100;
    public static string strXpCountVAl = "strXpCountVAl";
    public static int i_MaximumPlayerHitPoint = 200;
    public static float f_CurrenyMultiplyer = 1;
    #endregion

    #region PLAYER ARMOR AND GLOVES COST
    //ARMOR UPGRADES
    public static int i_Armor1Cost = 250;
    /// <summary>
    /// Armor costs rise through 250, 600, 1500 and 3400, and glove costs through 1200, 2500, 5250
    /// and 12000.
    /// </summary>
    public static int i_Armor2Cost = 600;
    public static int i_Armor3Cost = 1500;
    public static int i_Armor4Cost = 3400;
    //GLOVES UPGRADES
    public static int i_Gloves1Cost = 1200;
    public static int i_Gloves2Cost = 2500;
    public static int i_Gloves3Cost = 5250;
    public static int i_Gloves4Cost = 12000;
    //STORE VALUES
    public static int i_Store1Coin = 10000;
    /// <summary>
    /// Store values rise from 10000 for the first to 365000 for the fifth.
    /// </summary>
    public static int i_Store2Coin = 27500;
    public static int i_Store3Coin = 60000;
    public static int i_Store4Coin = 125000;
    public static int i_Store5Coin = 365000;
    #endregion

    #region GUNS COST
    /// <summary>
    /// Guns 1 to 5 and guns 6 to 10 form two price ladders. Gun 6, at 15000, costs less than guns
    /// 3, 4 and 5.
    /// </summary>
    public static int i_Gun1Cost = 1000;
    public static int i_Gun2Cost = 7800;
    public static int i_Gun3Cost = 15500;
    public static int i_Gun4Cost = 26500;
    public static int i_Gun5Cost = 43750;

    public static int i_Gun6Cost = 15000;
    public static int i_Gun7Cost = 20000;
    public static int i_Gun8Cost = 50000;
    public static int i_Gun9Cost = 65000;
    public static int i_Gun10Cost = 70000;


    /// <summary>
    /// Both ladders need the same video counts, 0, 3, 5, 7 and 10, so gun 1 and gun 6 need none.
    /// </summary>
    public static int i_Gun1Video = 0;
    public static int i_Gun2Video = 3;
    public static int i_Gun3Video = 5;
    public static int i_Gun4Video = 7;
    public static int i_Gun5Video = 10;


    public static int i_Gun6Video = 0;
    public static int i_Gun7Video = 3;
    public static int i_Gun8Video = 5;
    public static int i_Gun9Video = 7;
    public static int i_Gun10Video = 10;
    #endregion

    #region GUNS UPGRADE COST
    /// <summary>
    /// Three upgrade tiers per gun, each costing more than the one before, such as 500, 1100 and
    /// then 1800 for gun 1. Guns 6 to 10 repeat the costs of guns 1 to 5 in order.
    /// </summary>
    public static int i_Gun1_Upgrade1 = 500, i_Gun1_Upgrade2 = 1100, i_Gun1_Upgrade3 = 1800;
    public static int i_Gun2_Upgrade1 = 750, i_Gun2_Upgrade2 = 1200, i_Gun2_Upgrade3 = 2000;
    public static int i_Gun3_Upgrade1 = 850, i_Gun3_Upgrade2 = 1500, i_Gun3_Upgrade3 = 3500;
    public static int i_Gun4_Upgrade1 = 1200, i_Gun4_Upgrade2 = 2100, i_Gun4_Upgrade3 = 3900;
    public static int i_Gun5_Upgrade1 = 1500, i_Gun5_Upgrade2 = 2900, i_Gun5_Upgrade3 = 4500;

    public static int i_Gun6_Upgrade1 = 500, i_Gun6_Upgrade2 = 1100, i_Gun6_Upgrade3 = 1800;
    public static int i_Gun7_Upgrade1 = 750, i_Gun7_Upgrade2 = 1200, i_Gun7_Upgrade3 = 2000;
    public static int i_Gun8_Upgrade1 = 850, i_Gun8_Upgrade2 = 1500, i_Gun8_Upgrade3 = 3500;
    public static int i_Gun9_Upgrade1 = 1200, i_Gun9_Upgrade2 = 2100, i_Gun9_Upgrade3 = 3900;
    public static int i_Gun10_Upgrade1 = 1500, i_Gun10_Upgrade2 = 2900, i_Gun10_Upgrade3 = 4500;
    #endregion



    /// <summary>
    /// Plain statics, so they go back to these values on every launch unless other code sets them.
    /// </summary>
    public static int i_SelectedGun_ReloadAmmo = 25;
    public static int i_SelectedGun_Damage = 100;
    public static int i_SelectedGun_Range = 100;
    public static int i_SelectedGun_avaAmmo = 10;
    public static int i_AmmoPurchaseCost = 50;


    public static float f_DelayForButtonClick = 0.25f;
    /// <summary>
    /// Key names only; this class never uses them with PlayerPrefs.
    /// </summary>
    public static string str_ArmorPurchased = "TotalArmorPurchased", str_GlovesPurchased = "TotalGlovesPurchased";
    /// <summary>
    /// A session flag that starts as true; it is not loaded from or saved to PlayerPrefs.
    /// </summary>
    public static bool isMobile = true;
}
