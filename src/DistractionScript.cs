using UnityEngine;

/// <summary>
/// Distraction pack, on its button: lasts StaticVariables.m_fDistractionTime seconds.
/// </summary>
public class DistractionScript : MonoBehaviour
{
	public void OnEnableDistraction()
	{
		Invoke("OnDistractionEnd", StaticVariables.m_fDistractionTime);
	}

	void OnDistractionEnd()
	{
		StaticVariables.m_bDistractionPowerUp = false;
	}
}
