using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Product ids, the rate and share settings and the coin rewards. Kept across scenes.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance;

	public InAppProduct[] productIds;
	public string str_RateLink;
	public List<int> rateLevels, shareLevels;
	public string rateMessage, shareMessage;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool IsRated
	{
		get { return PlayerPrefs.GetInt("IsRated_Zombie", 0) == 1; }
		set { PlayerPrefs.SetInt("IsRated_Zombie", value ? 1 : 0); }
	}

	public bool IsShared
	{
		get { return PlayerPrefs.GetInt("IsShared_Zombie", 0) == 1; }
		set { PlayerPrefs.SetInt("IsShared_Zombie", value ? 1 : 0); }
	}

	public void RateGame()
	{
		Application.OpenURL(str_RateLink);
		IsRated = true;
	}

	/// <summary>
	/// Adds the coins and refreshes the coin labels of whichever screen is open.
	/// </summary>
	public void AddCoins(int coins, bool isReward)
	{
		StaticVariables.CoinValue += coins;
		Debug.Log((isReward ? "Reward: " : "Coins: ") + coins);
		if (MenuPageHandler.Instance)
			MenuPageHandler.Instance.UpdateCoinData();
		else if (LevelSelectionHandler.Instance)
			LevelSelectionHandler.Instance.UpdateCoinData();
		else if (GunSelectionHandler.Instance)
			GunSelectionHandler.Instance.UpdateCoinData();
		else if (UIManager.Instance)
			UIManager.Instance.UpdateCoins();
	}
}

[System.Serializable]
public class InAppProduct
{
	public string id;
}
