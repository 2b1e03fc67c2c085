using UnityEngine;
using System.Collections;

/// <summary>
/// Store page entry: scales the page's objects in, then hands the menus the given state.
/// </summary>
public class StorePageHandler : MonoBehaviour
{
	public int i_PageToOpen;
	public GameObject[] arr_ScalingObjects;

	/// <summary>
	/// The menu state stays None until the objects have scaled in, so Back works only after that.
	/// </summary>
	public IEnumerator EntryAnimation(e_MENU_STATE mState, float delaytime = 0)
	{
		StaticVariables.mMenuState = e_MENU_STATE.None;
		for (int i = 0; i < arr_ScalingObjects.Length; i++)
			arr_ScalingObjects[i].transform.localScale = Vector3.zero;

		yield return new WaitForSeconds(delaytime);
		for (int i = 0; i < arr_ScalingObjects.Length; i++)
		{
			iTween.ScaleTo(arr_ScalingObjects[i], iTween.Hash("scale", Vector3.one, "time", .35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.15f);
		StaticVariables.mMenuState = mState;
	}
}
