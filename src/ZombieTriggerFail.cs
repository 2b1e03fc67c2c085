using UnityEngine;

/// <summary>
/// Sniper level: a zombie reaching its trigger fails the level until play is resumed.
/// </summary>
public class ZombieTriggerFail : MonoBehaviour
{
	public void ResumeGame()
	{
		StaticVariables.sv_snipeTriggerFail = false;
	}
}
