using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The map: a marker for each zombie it has seen.
/// </summary>
public class EnemyMapHandler : MonoBehaviour
{
	public GameObject obj_Marker;

	Dictionary<ZombieController, GameObject> markers = new Dictionary<ZombieController, GameObject>();

	void Update()
	{
		foreach (ZombieController zombie in FindObjectsOfType<ZombieController>())
		{
			if (!markers.ContainsKey(zombie))
			{
				GameObject marker = Instantiate(obj_Marker, zombie.transform.position, Quaternion.identity, transform);
				marker.SetActive(true);
				markers.Add(zombie, marker);
			}
		}
	}

	/// <summary>
	/// Removes the markers of zombies that no longer exist.
	/// </summary>
	public void DeleteObjBasedOnDeletedDatas()
	{
		foreach (ZombieController zombie in markers.Keys.Where(z => !z).ToList())
		{
			Destroy(markers[zombie]);
			markers.Remove(zombie);
		}
	}
}
