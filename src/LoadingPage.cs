/*
 * Loading screen that waits 0.1 s and then starts an asynchronous load of the scene named in
 * StaticVariables.str_SceneToLoad. It picks background music to match that name, and each frame
 * shows load progress as a bar fill and a percentage.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingPage : MonoBehaviour {

	public Image _progressBar;
	public Text _LoadingText;

	/// <summary>
	/// Null until the delayed coroutine starts the load, so Update draws nothing new for roughly
	/// the first 0.1 s.
	/// </summary>
	AsyncOperation _AsyncProcess;
	// Use this for initialization
	void Start () 
	{
		_progressBar.fillAmount=0;
		_LoadingText.text="Loading.. 0%";
		StartCoroutine(ChangeSceneWithDelay(0.1f));
		SetSoundCall ();

	}

	IEnumerator ChangeSceneWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		_AsyncProcess = SceneManager.LoadSceneAsync(StaticVariables.str_SceneToLoad);
		_AsyncProcess.allowSceneActivation = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(_AsyncProcess != null)
		{
			// Unity reports load progress only up to 0.9 before activating the scene, so dividing
			// by 0.9 maps that range onto a full bar. For example, a progress of 0.45 shows as
			// 50%.
			_progressBar.fillAmount= (_AsyncProcess.progress/0.9f);
			_LoadingText.text= "Loading.. "+Mathf.FloorToInt((_AsyncProcess.progress/0.9f)*100f)+"%";
		}	
	}

	/// <summary>
	/// The track is chosen by substring, and the first match wins. Menu, gun selection and level
	/// selection share track 0, while Theme_1 to Theme_5 map to tracks 1 to 5. Any other scene name
	/// leaves the current music playing.
	/// </summary>
	void SetSoundCall()
	{
		if (BGSoundManager.Instance)
		{
			if(StaticVariables.str_SceneToLoad.Contains ("MenuScene") 
                || StaticVariables.str_SceneToLoad.Contains ("GunSelection")
                || StaticVariables.str_SceneToLoad.Contains ("LevelSelectionScene"))
			{
				BGSoundManager.Instance.PlayBGSound(0);	
			}
			else if(StaticVariables.str_SceneToLoad.Contains ("Theme_1"))
			{
				BGSoundManager.Instance.PlayBGSound(1);
			}
            else if (StaticVariables.str_SceneToLoad.Contains("Theme_2"))
            {
                BGSoundManager.Instance.PlayBGSound(2);
            }
            else if (StaticVariables.str_SceneToLoad.Contains("Theme_3"))
            {
                BGSoundManager.Instance.PlayBGSound(3);
            }
            else if (StaticVariables.str_SceneToLoad.Contains("Theme_4"))
            {
                BGSoundManager.Instance.PlayBGSound(4);
            }
            else if (StaticVariables.str_SceneToLoad.Contains("Theme_5"))
            {
                BGSoundManager.Instance.PlayBGSound(5);
            }
           
		}
	}
}
