using UnityEngine;

/// <summary>
/// A zombie, with the characteristics its spawner gave it.
/// </summary>
public class ZombieController : MonoBehaviour
{
	// The zombie enabled last.
	public static ZombieController Instance;

	public ZombieCharacteristics _zombieCharacteristics;

	void OnEnable()
	{
		Instance = this;
	}
}
