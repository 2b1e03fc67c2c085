using UnityEngine;

/// <summary>
/// The civilian to rescue; its health bar is scaled by the share of health left.
/// </summary>
public class HumanAnimationController : MonoBehaviour
{
	public float f_HealthVal;
	public GameObject obj_HealthBar;

	// Start, not OnEnable: a point's civilian comes on before its health is copied from LevelData.
	void Start()
	{
		f_HealthVal = StaticVariables.m_fPeopleHealth;
	}
}
