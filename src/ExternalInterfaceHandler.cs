using UnityEngine;
using System;

/// <summary>
/// The game's one door to the store, the ads, the games service and the links. Kept across scenes.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;

	public string str_MoreGamesLink, str_FBLikeLink, str_PromoCodeLink, str_ShareLink;
	public int i_VideoCoins = 100;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// A purchase calls back only when paid; a rewarded video calls back once it is watched.
	/// </summary>
	public void OnExternalCallFromGame(eBUTTON_CALL_STATE mState, Action<eBUTTON_CALL_STATE> callback)
	{
		// The purchase states come first in eBUTTON_CALL_STATE, in the order of the product
		// indexes: 0 levels, 1 guns, 2 levels and guns, 3 to 7 the coin packs, 8 premium, 9 discount.
		if (mState <= eBUTTON_CALL_STATE.Discount)
		{
			if (Purchaser.Instance.BuyProductID((int)mState) && callback != null)
				callback(mState);
			return;
		}
		switch (mState)
		{
		case eBUTTON_CALL_STATE.RewardVideoAds:
		case eBUTTON_CALL_STATE.ResumeVideoAds:
			AdNetwork.ShowRewardedVideo(() => callback?.Invoke(mState));
			break;
		case eBUTTON_CALL_STATE.CoinVideoAds:
			AdNetwork.ShowRewardedVideo(() => AdsManager.Instance.AddCoins(i_VideoCoins, true));
			break;
		case eBUTTON_CALL_STATE.Rate:
			AdsManager.Instance.RateGame();
			break;
		case eBUTTON_CALL_STATE.MoreGames:
			Application.OpenURL(str_MoreGamesLink);
			break;
		case eBUTTON_CALL_STATE.FBLike:
			Application.OpenURL(str_FBLikeLink);
			break;
		case eBUTTON_CALL_STATE.PromoCode:
			Application.OpenURL(str_PromoCodeLink);
			break;
		case eBUTTON_CALL_STATE.FBShare:
			Application.OpenURL(str_ShareLink);
			AdsManager.Instance.IsShared = true;
			break;
		}
	}

	public void OnAdsRelatedCalls(eADS_STATE mState)
	{
		if (mState == eADS_STATE.GamePlay)
			AdNetwork.HideBanner();
		else if (mState == eADS_STATE.Menu)
			AdNetwork.ShowBanner();
		else
			AdNetwork.ShowInterstitial();
	}

	public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState, int value)
	{
		if (mState == eBUTTON_CALL_STATE.SignIn)
		{
			if (PlayerPrefs.GetString("PlayerAuthenticated") == "Success")
			{
				PlayerPrefs.DeleteKey("PlayerAuthenticated");
				if (MenuPageHandler.Instance)
					MenuPageHandler.Instance.SignOutCall();
				return;
			}
			Social.localUser.Authenticate(success =>
			{
				if (!success)
					return;
				PlayerPrefs.SetString("PlayerAuthenticated", "Success");
				if (MenuPageHandler.Instance)
					MenuPageHandler.Instance.SignInResponse();
			});
		}
		else if (mState == eBUTTON_CALL_STATE.ShowLeaderboard)
			Social.ShowLeaderboardUI();
		else if (mState == eBUTTON_CALL_STATE.ShowAchievement)
			Social.ShowAchievementsUI();
	}

	/// <summary>
	/// The price saved under the product's id, or "BUY" when none is saved.
	/// </summary>
	public string getStringForBuyButtons(int index)
	{
		return PlayerPrefs.GetString(AdsManager.Instance.productIds[index].id, "BUY");
	}
}
