/*
 * Generic popup entry coroutine. It sets the shared game state to none and shrinks both arrays to
 * zero scale. After delaytime it bounces the main objects to full size and then the small buttons
 * to 0.8, each 0.05 s apart. Once all have started, it sets the game state to mState.
 */
using UnityEngine;
using System.Collections;

public class PopUpAnimations : MonoBehaviour
{
    public GameObject[] arr_ScalingObjects, arr_smallButton;

    public IEnumerator EntryAnimation (e_GAME_STATE mState,float delaytime = 0)
	{
        StaticVariables.mGameState = e_GAME_STATE.none;

        for (int i = 0; i < arr_ScalingObjects.Length; i++)
			arr_ScalingObjects[i].transform.localScale = Vector3.zero;
        for (int i = 0; i < arr_smallButton.Length; i++)
            arr_smallButton[i].transform.localScale = Vector3.zero;

        yield return new WaitForSeconds (delaytime);
		for (int i = 0; i < arr_ScalingObjects.Length; i++) {
			iTween.ScaleTo (arr_ScalingObjects[i], iTween.Hash ("scale",Vector3.one,"time",.35f,"easetype",iTween.EaseType.easeOutBounce,"islocal", true));
			yield return new WaitForSeconds (0.05f);

		}
        for (int i = 0; i < arr_smallButton.Length; i++)
        {
            // Only x and y are given, so the small buttons end at 0.8 on those axes and iTween
            // keeps their z scale.
            iTween.ScaleTo(arr_smallButton[i], iTween.Hash("x", 0.8f, "y", 0.8f, "time", .35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.05f);
		StaticVariables.mGameState = mState;
    }
}
