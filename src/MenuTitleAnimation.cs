/*
 * Plays the menu's entry animation: the title slides up from below while the listed objects and
 * the rays grow from zero scale in turn, with the menu state held at None until all tweens are
 * started.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuTitleAnimation : MonoBehaviour {
	public Image obj_Title;
	public GameObject[] arr_ScalingObjects;
	public GameObject _goRays;
	
	void Start () {		
		StartCoroutine( EntryAnimation());
	}
	public IEnumerator EntryAnimation(float delaytime=0){
		_goRays.transform.localScale = Vector3.zero;
		StaticVariables.mMenuState = e_MENU_STATE.None;
		for (int i = 0; i < arr_ScalingObjects.Length; i++)
			arr_ScalingObjects[i].transform.localScale = Vector3.zero;
		
		iTween.MoveFrom (obj_Title.gameObject, iTween.Hash("y",-500f,"time",0.35f,"easetype",iTween.EaseType.easeInOutExpo,"islocal",true,"delay",0.7f));
		yield return new WaitForSeconds(0.25f);
		// Each object's bounce starts 0.1 seconds after the previous one.
		for (int i = 0; i < arr_ScalingObjects.Length; i++) {
			iTween.ScaleTo (arr_ScalingObjects [i], iTween.Hash ("scale",Vector3.one,"time",0.35f,"easetype",iTween.EaseType.easeOutBounce,"islocal",true));
			yield return new WaitForSeconds(0.1f);			
		}
		// Integer division halves the count first, so five objects give a delay of 2 × 0.1 = 0.2
		// seconds.
		iTween.ScaleTo (_goRays, iTween.Hash ("scale",Vector3.one,"time",0.5f,"easetype",iTween.EaseType.linear,"delay",(arr_ScalingObjects.Length / 2)*0.1f,"islocal",true));
		yield return new WaitForSeconds(0.1f);
		StaticVariables.mMenuState = e_MENU_STATE.Menu;
	}
}
