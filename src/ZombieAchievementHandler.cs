using UnityEngine;

/// <summary>
/// Reports an achievement once its counter reaches the target set for it. Kept across scenes.
/// </summary>
public class ZombieAchievementHandler : MonoBehaviour
{
	public static ZombieAchievementHandler Instance;

	// In the order head shots, grenades, freezes, health packs, ammo.
	public string[] arr_AchievementIds;
	public int[] arr_Targets;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void CheckForAchievements()
	{
		int[] counters = { StaticVariables.ACH_HEadShotCount, StaticVariables.ACH_GrenadeCount, StaticVariables.ACH_FreezeCount,
			StaticVariables.ACH_HealthPackCount, StaticVariables.ACH_AmmoCount };
		for (int i = 0; i < counters.Length; i++)
		{
			if (counters[i] == arr_Targets[i])
				Social.ReportProgress(arr_AchievementIds[i], 100, null);
		}
	}
}
