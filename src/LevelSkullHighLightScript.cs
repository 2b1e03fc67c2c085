/*
 * Makes its object bob forever by starting a looping iTween punch on the y position, once, in
 * Start.
 */
using UnityEngine;

public class LevelSkullHighLightScript : MonoBehaviour {

	[SerializeField]
	bool isLocal;

	[SerializeField]
	float changeAmount = 0.1f,totalTime =0.25f,delayTime =0.25f;
	// Use this for initialization

	void Start () 
	{
		iTween.PunchPosition(gameObject,iTween.Hash("y",changeAmount,"time",totalTime*2,"islocal",isLocal,
			"delay",delayTime,"looptype",iTween.LoopType.loop));
	}
}
