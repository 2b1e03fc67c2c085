/// <summary>
/// The states and modes the game's scripts switch on.
/// </summary>
public enum e_GAME_STATE { none, GamePlay, PlayerMovement, Pause, Instruction, Tutorial, WatchAds, LevelFailed, LevelComplete, Rate, Share, FeedBack }

public enum e_MENU_STATE { None, Menu, Settings, Store, Rate, Offer, ThemeSelection, LevelSelection, GunSelection }

public enum e_GAME_MODE { None }

public enum eADS_STATE { Menu, GamePlay, LevelComplete, LevelFailed }

/// <summary>
/// The first ten members must stay in product-index order: ExternalInterfaceHandler treats anything
/// up to Discount as a purchase and casts it to a product index from 0 to 9, so inserting a member
/// before Discount shifts every product.
/// </summary>
public enum eBUTTON_CALL_STATE
{
	UnlockAllLevels, UnlockAllUpgrades, UnlockAllLevelsAndUpgrades, CoinPack1, CoinPack2, CoinPack3, CoinPack4, CoinPack5, Premium, Discount,
	RewardVideoAds, ResumeVideoAds, CoinVideoAds, Rate, MoreGames, FBLike, FBShare, PromoCode, SignIn, ShowLeaderboard, ShowAchievement
}

public enum ZombieGamePlayMode { KillPlayer, KillCivilians }

public enum ZombieFunctioningType { None, Boss }
