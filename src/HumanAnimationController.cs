using UnityEngine;

/// <summary>
/// The civilian to rescue; its health bar is scaled by the share of health left.
/// </summary>
public class HumanAnimationController : MonoBehaviour
{
	public float f_HealthVal;
	public GameObject obj_HealthBar;

	void OnEnable()
	{
		f_HealthVal = StaticVariables.m_iPeopleHealth;
	}
}
