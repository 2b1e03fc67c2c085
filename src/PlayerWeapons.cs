using UnityEngine;

/// <summary>
/// The player's guns; the selected gun and its ammo are saved in StaticVariables.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
	public int i_CurrentGun = 1;

	/// <summary>
	/// Takes up the saved gun again, with its saved ammo in the weapon.
	/// </summary>
	public void SelectWeaponBasedOnWatchVideos()
	{
		int[] savedAmmo = { 0, StaticVariables.Gun1_ammo, StaticVariables.Gun2_ammo, StaticVariables.Gun3_ammo, StaticVariables.Gun4_ammo,
			StaticVariables.Gun5_ammo, StaticVariables.Gun6_ammo, StaticVariables.Gun7_ammo, StaticVariables.Gun8_ammo,
			StaticVariables.Gun9_ammo, StaticVariables.Gun10_ammo };
		i_CurrentGun = StaticVariables.i_SelectedGun;
		FPSPlayer.Instance.WeaponBehaviorComponent.ammo = savedAmmo[i_CurrentGun];
	}
}
