/*
 * Settings panel that switches between a settings view and a credits view under one title.
 * Enabling the panel always goes back to settings and replays the entry coroutine. That coroutine
 * holds the shared menu state at None until its scale-in ends and then sets it to Settings. Button
 * clicks are ignored unless the menu state is Settings, so taps made during the animation do
 * nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SettingsPageScript : MonoBehaviour {

	public Text txt_Title;

	public GameObject obj_Settings, obj_Credits;

	public GameObject[] arr_ScalingObjects,Array_ForSmallButton;

	/// <summary>
	/// True shows the settings view and false shows credits. Back uses it to decide between
	/// returning to settings and leaving the page.
	/// </summary>
	bool isSettings =true;

	public IEnumerator EntryAnimation (e_MENU_STATE mState, float delaytime = 0)
	{
		StaticVariables.mMenuState = e_MENU_STATE.None;
		for (int i = 0; i < arr_ScalingObjects.Length; i++)
			arr_ScalingObjects [i].transform.localScale = Vector3.zero;

		for (int i = 0; i < Array_ForSmallButton.Length; i++)
			Array_ForSmallButton [i].transform.localScale = Vector3.zero;

		yield return new WaitForSeconds (delaytime);
		for (int i = 0; i < arr_ScalingObjects.Length; i++) {
			iTween.ScaleTo (arr_ScalingObjects [i], iTween.Hash ("x", 1, "y", 1, "time", .35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
			yield return new WaitForSeconds (0.1f);

		}
		for (int i = 0; i < Array_ForSmallButton.Length; i++) {
			iTween.ScaleTo (Array_ForSmallButton [i], iTween.Hash ("x", 0.8f, "y", 0.8f, "time", .35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
			yield return new WaitForSeconds (0.1f);

		}
		yield return new WaitForSeconds (0.15f);
		StaticVariables.mMenuState = mState;
	}

	void OnEnable()
	{
		isSettings = true;
		SetObjectBasedOnSelected ();
	}
	/// <summary>
	/// Both views are hidden first so only one is ever active. Only the settings view runs the
	/// entry animation; the credits view appears without one and leaves the menu state as it was.
	/// </summary>
	void SetObjectBasedOnSelected ()
	{
		obj_Settings.SetActive (false);
		obj_Credits.SetActive (false);
        if (isSettings) {
			txt_Title.text = "Settings";
			obj_Settings.SetActive (true);
			StartCoroutine (EntryAnimation (e_MENU_STATE.Settings,0.05f));
		} else
		{
            txt_Title.text = "Credits";
			obj_Credits.SetActive (true);
		}
	}


    public void onButtonClick(string _btnName) 
    {
        if (StaticVariables.mMenuState != e_MENU_STATE.Settings)
        {
            return;
        }
        Debug.Log("NAME ::" + _btnName);
        if (EffectsSoundManager.Instance)
        {
            EffectsSoundManager.Instance.PlayButtonSound();
        }
        if (_btnName == "Credits")
        {
            isSettings = false;
            SetObjectBasedOnSelected();
        }
        else if (_btnName == "Back")
        {
            if (!isSettings)
            {
                isSettings = true;
                SetObjectBasedOnSelected();
            }
            else
            {
                MenuPageHandler.Instance.OnButtonClick("Back");

            }
        }
        else if (_btnName == "Promo")
        {
            
        }
    }

}
