using UnityEngine;

/// <summary>
/// The gun in the player's hands.
/// </summary>
public class WeaponBehavior : MonoBehaviour
{
	public int ammo;
}
