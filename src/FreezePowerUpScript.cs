/*
 * Disables every active ZombieController, then after StaticVariables.m_fFreezeTime seconds
 * re-enables those same ones, skipping any destroyed meanwhile, and clears the freeze flag.
 */
using UnityEngine;

/// <summary>
/// Freeze pack: every zombie stops for StaticVariables.m_fFreezeTime seconds.
/// </summary>
public class FreezePowerUpScript : MonoBehaviour
{
	ZombieController[] frozen = new ZombieController[0];

	public void OnEnableFreeze()
	{
		frozen = FindObjectsOfType<ZombieController>();
		foreach (ZombieController zombie in frozen)
			zombie.enabled = false;
		Invoke("OnFreezeEnd", StaticVariables.m_fFreezeTime);
	}

	void OnFreezeEnd()
	{
		foreach (ZombieController zombie in frozen)
		{
			if (zombie)
				zombie.enabled = true;
		}
		StaticVariables.m_bFreezePowerUp = false;
	}
}
