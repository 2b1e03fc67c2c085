using UnityEngine;

/// <summary>
/// A spawner: when it becomes active it spawns its zombie with the characteristics set here.
/// </summary>
public class ZombieGenerationPointController : MonoBehaviour
{
	public ZombieCharacteristics mZombieCharacteristics;
	public GameObject obj_ZombiePrefab;

	void OnEnable()
	{
		ResetData();
	}

	public void ResetData()
	{
		GameObject zombie = Instantiate(obj_ZombiePrefab, transform.position, transform.rotation, transform);
		zombie.GetComponent<ZombieController>()._zombieCharacteristics = mZombieCharacteristics;
		zombie.SetActive(true);
	}
}
