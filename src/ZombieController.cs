using UnityEngine;

/// <summary>
/// A zombie, with the characteristics its spawner gave it. The boss coming on starts the boss fight.
/// </summary>
public class ZombieController : MonoBehaviour
{
	// The zombie enabled last.
	public static ZombieController Instance;

	public ZombieCharacteristics _zombieCharacteristics;

	void OnEnable()
	{
		Instance = this;
		if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Boss)
			StaticVariables.sv_bBossFight = true;
	}

	/// <summary>
	/// The weapons' call when this zombie dies: the boss's death is marked before the kill is reported.
	/// </summary>
	public void OnZombieDead(float coinToAdd, bool isHeadShot)
	{
		if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Boss)
			StaticVariables.sv_bBossDead = true;
		UIManager.Instance.OnZombieKilled(coinToAdd, isHeadShot);
		Destroy(gameObject);
	}
}
