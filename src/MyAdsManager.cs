using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prices on screen, the discount message and the leaderboard. Kept across scenes.
/// </summary>
public class MyAdsManager : MonoBehaviour
{
	public static MyAdsManager myScript;

	public string TextMsg_Discount;
	public string str_LeaderboardId;

	void Awake()
	{
		myScript = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Set_InAppPrice(Text txt_Price, int index)
	{
		txt_Price.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(index);
	}

	public void Push_LB(int score)
	{
		Social.ReportScore(score, str_LeaderboardId, success => Debug.Log("Leaderboard: " + score + " " + success));
	}
}
