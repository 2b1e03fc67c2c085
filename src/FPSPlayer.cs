using UnityEngine;

/// <summary>
/// The player: hit points, the weapons and healing. Health above 200 is armour.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
	public static FPSPlayer Instance;

	public float hitPoints = 200;
	public float maximumHitPoints = 200;
	public PlayerWeapons PlayerWeaponsComponent;
	public WeaponBehavior WeaponBehaviorComponent;

	void Awake()
	{
		Instance = this;
		// A level starts with no boss fight; its boss sets the flag when it comes on.
		StaticVariables.sv_bBossFight = false;
	}

	/// <summary>
	/// Adds the amount up to the maximum and redraws the health bar.
	/// </summary>
	public void HealPlayer(float amount, bool flag)
	{
		hitPoints = Mathf.Min(hitPoints + amount, maximumHitPoints);
		UIManager.Instance.HealthProgressBar(hitPoints, maximumHitPoints);
	}

	public void HealPlayerAfterVideo(float _hitPoints, bool flag)
	{
		hitPoints = _hitPoints;
		UIManager.Instance.HealthProgressBar(hitPoints, maximumHitPoints);
	}
}
