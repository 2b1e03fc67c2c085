/*
 * Plays the results panel for a failed or completed level. It sets the shared game state to none,
 * zeroes every row, star and button, then after the delay pops in the kill, headshot and reward
 * rows while iTween counts their numbers up through the onUpdate callbacks. The buttons in
 * arr_ScalingObjects bounce in next, and only then is the game state set to the state passed in.
 * On a completed level a star rating is worked out from headshots against kills, kept in
 * PlayerPrefs if it beats the stored best, and shown. A rewarded-video callback doubles the coin
 * reward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelFailedAnimation : MonoBehaviour
{

    public GameObject obj_ZombieKilled;
    public GameObject obj_HeadShot;
    public GameObject obj_RewardsEarned;

    public Text txt_ZombieKilled;
    public Text txt_HeadShot;
    public Text txt_RewardsEarned;
    public Text txt_totalAvaliableCoins;

    public GameObject[] arr_ScalingObjects;


    private float pos_ZombieKilled = 0, pos_HeadShot = 0, pos_RewardsEarned = 0;

    [SerializeField]
    private Button XRewardButton;
    /// <summary>
    /// Stars earned on the level just completed. XpcalculationAndStatGiving sets it, and
    /// StarDisplayFuction reads it to decide how many of _Stars to show.
    /// </summary>
    private int iEarnedStar = 0;

    /// <summary>
    /// Stars in display order. StarDisplayFuction indexes the first iEarnedStar entries, so three
    /// stars need at least three objects here.
    /// </summary>
    public GameObject[] _Stars;

    #region INTERFACE_METHODS
    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine. delaytime is the pause between
    /// resetting everything and starting the first tween.
    /// </summary>
    public IEnumerator EntryAnimation(e_GAME_STATE mState, float delaytime = 0)
    {
        // Stays none for the whole animation and is set to mState near the end, so code reading
        // mGameState sees none in the meantime.
        StaticVariables.mGameState = e_GAME_STATE.none;

        if (BGSoundManager.Instance)
        {
            BGSoundManager.Instance.SetBGVolumeTween(0);
        }

        if (mState == e_GAME_STATE.LevelFailed)
        {
            if (EffectsSoundManager.Instance)
            {
                EffectsSoundManager.Instance.PlayLFSound();
            }

        }

        // Reset to zero scale and zero text so each tween grows from nothing, even when the panel
        // has been shown before.
        obj_ZombieKilled.transform.localScale = Vector3.zero;
        obj_HeadShot.transform.localScale = Vector3.zero;
        obj_RewardsEarned.transform.localScale = Vector3.zero;

        onUpdateZombieKilled(0);
        OnUpdateHeadShot(0);
        onUpdateRewards(0);


        for (int i = 0; i < _Stars.Length; i++)
        {
            _Stars[i].SetActive(false);
            _Stars[i].gameObject.transform.localScale = Vector3.zero;
        }


        for (int i = 0; i < arr_ScalingObjects.Length; i++)
            arr_ScalingObjects[i].transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(delaytime);

        iTween.ScaleTo(obj_ZombieKilled, iTween.Hash("scale", Vector3.one, "islocal", false, "easetype", iTween.EaseType.easeOutElastic, "time", 1));
        yield return new WaitForSeconds(0.1f);

        // In a boss fight the kill counter runs to 1 instead of the UIManager kill total. iTween
        // finds the update method by its string name on this object, so renaming the method breaks
        // the count-up.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", StaticVariables.sv_bBossFight ? 1 : UIManager.Instance.iTotalZombieKilled,
                  "onupdate", "onUpdateZombieKilled", "onupdatetarget", gameObject, "time", 1));
        iTween.ScaleTo(obj_HeadShot, iTween.Hash("scale", Vector3.one, "islocal", false, "easetype", iTween.EaseType.easeOutElastic, "time", 1));
        yield return new WaitForSeconds(0.1f);

        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", UIManager.Instance.iHeadShotCount,
            "onupdate", "OnUpdateHeadShot", "onupdatetarget", gameObject, "time", 1));
        iTween.ScaleTo(obj_RewardsEarned, iTween.Hash("scale", Vector3.one, "islocal", false, "easetype", iTween.EaseType.easeOutElastic, "time", 1));
        yield return new WaitForSeconds(0.1f);

        // The reward counter runs from 0 to the coins added this level, over one second like the
        // other two counters.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", UIManager.Instance.iCoinsAdded, "onupdate", "onUpdateRewards", "onupdatetarget", gameObject, "time", 1));

        // The ad call comes after all three counters have started and before the buttons appear.
        if (mState == e_GAME_STATE.LevelFailed)
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed);
            }

        }
        else
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete);
            }
        }

        yield return new WaitForSeconds(0.05f);

        // Buttons bounce in 0.1 s apart, and each one's ButtonHighLightScript is turned on only
        // after its own scale tween has begun.
        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            iTween.ScaleTo(arr_ScalingObjects[i], iTween.Hash("scale", Vector3.one, "time", .35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
            yield return new WaitForSeconds(0.1f);

            if (arr_ScalingObjects[i].GetComponent<ButtonHighLightScript>())
                arr_ScalingObjects[i].GetComponent<ButtonHighLightScript>().enabled = true;
        }

        yield return new WaitForSeconds(0.1f);

        StaticVariables.mGameState = mState;
        yield return new WaitForSeconds(0.2f);

        if (BGSoundManager.Instance)
            BGSoundManager.Instance.SetBGVolumeTween(1);

        // This reads the state set just above, so stars are only computed when mState was
        // LevelComplete.
        if (StaticVariables.mGameState == e_GAME_STATE.LevelComplete)
        {
            XpcalculationAndStatGiving();
        }
    }

    /// <summary>
    /// Called by iTween ValueTo with the current value. Adding string.Empty turns the int into text
    /// for the label.
    /// </summary>
    public void onUpdateZombieKilled(int val)
    {
        txt_ZombieKilled.text = string.Empty + val;
    }
    public void OnUpdateHeadShot(int val)
    {
        txt_HeadShot.text = string.Empty + val;
    }
    public void onUpdateRewards(int val)
    {
        txt_RewardsEarned.text = string.Empty + val;
    }

    public void onUpdateCoins(int val)
    {
        txt_totalAvaliableCoins.text = string.Empty + val;
    }

    /// <summary>
    /// Runs after a rewarded video. It hides the third-from-last scaling object, so the array needs
    /// at least three entries. It then adds iCoinsAdded to CoinValue once more and animates the
    /// reward text from the base amount to double it, for example 40 to 80 over 0.25 s. Finally it
    /// disables the button so the reward cannot be claimed twice.
    /// </summary>
    public void OnWatchVideoFor2XRewardSuccess()
    {
        arr_ScalingObjects[arr_ScalingObjects.Length - 3].SetActive(false);
        StaticVariables.CoinValue += UIManager.Instance.iCoinsAdded;

        iTween.ValueTo(gameObject, iTween.Hash("from", UIManager.Instance.iCoinsAdded, "to", (UIManager.Instance.iCoinsAdded * 2),
            "onupdate", "onUpdateRewards", "onupdatetarget", gameObject, "time", .25f));
        XRewardButton.interactable = false;
        UIManager.Instance.UpdateCoins();
    }
    public void OnWatchVideoForCashSuccess()
    {
        UIManager.Instance.UpdateCoins();
    }

    #endregion INTERFACE_METHODS
    #region PRIVATE_METHODS

    /// <summary>
    /// The ratio is a headshot percentage. Both counts are multiplied by myXpCount, which cancels
    /// out in the division, so only the ratio of headshots to kills matters.
    /// </summary>
    public void XpcalculationAndStatGiving()
    {


        int correctHeadShot = UIManager.Instance.iHeadShotCount * StaticVariables.myXpCount;

        int TotalKill = UIManager.Instance.iTotalZombieKilled * StaticVariables.myXpCount;

        // The best star count is stored per theme and level under a key that concatenates the
        // prefix, theme number and level number. GetInt gives 0 if the key was never saved.
        int PreviousStar = PlayerPrefs.GetInt(StaticVariables.strXpCountVAl +StaticVariables.m_iCurrentTheme+ StaticVariables.m_iCurrentLevel);

        float value = (float)correctHeadShot / TotalKill;
        value = value * 100;

        // Above 69 gives 3 stars, 50 to 69 gives 2, and below 50 gives 1. For example, 7 headshots
        // out of 10 kills is 70 and gives 3 stars, 5 of 10 is 50 and gives 2, and 4 of 10 is 40
        // and gives 1.
        if (value > 69)
        {
            iEarnedStar =  3;
        }
        else if (value <= 69 && value >= 50)
        {
            iEarnedStar =  2;
        }
        if (value < 50)
        {
            iEarnedStar =  1;
        }

        // Only an improvement is saved. TotalStarCount then changes by the difference: a previous
        // best of 1 and a new result of 3 adds 2. Otherwise the old best is written back
        // unchanged, but the display below still shows this run's stars.
        if (PreviousStar < iEarnedStar)
        {

            PlayerPrefs.SetInt(StaticVariables.strXpCountVAl +StaticVariables.m_iCurrentTheme+ StaticVariables.m_iCurrentLevel, iEarnedStar);
            StaticVariables.TotalStarCount -= PreviousStar;
            StaticVariables.TotalStarCount += iEarnedStar;
        }
        else
            PlayerPrefs.SetInt(StaticVariables.strXpCountVAl+StaticVariables.m_iCurrentTheme + StaticVariables.m_iCurrentLevel, PreviousStar);

        StarDisplayFuction();
    }


    /// <summary>
    /// Activates the first iEarnedStar stars, then bounces each one in with a delay of 0.3 s times
    /// its index, so three stars appear at 0, 0.3 and 0.6 s.
    /// </summary>
    private void StarDisplayFuction()
    {

        for (int i = 0; i < iEarnedStar; i++)
        {

            _Stars[i].SetActive(true);


        }

        for (int i = 0; i < iEarnedStar; i++)
        {

            iTween.ScaleTo(_Stars[i].gameObject, iTween.Hash
                ("scale", Vector3.one, "time", 0.2f, "delay", 0.3f * i, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
        }
    }

    #endregion PRIVATE_METHODS
}
