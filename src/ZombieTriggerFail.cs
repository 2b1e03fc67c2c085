using UnityEngine;

/// <summary>
/// Sniper level: a zombie reaching its trigger fails the level, with the resume offer, until play is resumed.
/// </summary>
public class ZombieTriggerFail : MonoBehaviour
{
	/// <summary>
	/// A zombie's call when it reaches the trigger.
	/// </summary>
	public void OnZombieReachedTrigger()
	{
		StaticVariables.sv_snipeTriggerFail = true;
		UIManager.Instance.OnAdLevelFailed();
	}

	public void ResumeGame()
	{
		StaticVariables.sv_snipeTriggerFail = false;
	}
}
