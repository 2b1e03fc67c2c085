/*
 * Sets up one stage from inspector data and moves the player through its ordered positions. On
 * Start it applies optional rain and lighting overrides, copies the stage's kill targets and
 * civilian health into StaticVariables, activates the active position's spawn objects and, after
 * half a second, places the player there. MovePlayerToNextPoint raises currentZombiePoint, swaps
 * which position's parent object is shown and hands movement to the player's navmesh script.
 * FadeInToResetPosition snaps the player and camera to the active position behind a screen fade,
 * and OnRetryAfterVideo clears live zombies and restores the position's counts and spawners; all
 * of them index _levelDataAtPosition with currentZombiePoint.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// If several instances are enabled, Instance refers to the one enabled last, and disabling any of
/// them sets Instance to null, even when another is still enabled.
/// </summary>
public class LevelData : MonoBehaviour
{

    /// <summary>
    /// This script is attached where we define the number of zombies to be killed in a stage
    /// Also we provide all the data to a zombie like the patrol points. we also keep track of the number of zombie killed every time a new zombie is killed. so that the mission is completed. 
    /// </summary>

    public int i_TotalZombieTarget = 1;

    /// <summary>
    /// Ordered player positions for the stage. Each element used must have a _CharacterPoint and at
    /// least one _ZombiePoint, because Start, MovePlayerToNextPoint and the retry code index them
    /// without checks.
    /// </summary>
    public LevelDataAtPosition[] _levelDataAtPosition;

    /// <summary>
    /// Index of the active position. It starts at 0 and is raised only by MovePlayerToNextPoint,
    /// which stops at Length - 1.
    /// </summary>
    [HideInInspector]
    public int currentZombiePoint;
    /// <summary>
    /// Static handle other scripts can reach this stage through; it is null while the component is
    /// disabled.
    /// </summary>
    public static LevelData Instance;
    [Header("Particles:")]
    public bool isRainActivate;
    public GameObject obj_Rain;

    /// <summary>
    /// When true, Start writes the colours, intensity and skybox below into the directional light
    /// and RenderSettings; when false, the scene keeps its own lighting.
    /// </summary>
    public bool isChangeDirectionLightColor;
    public Light Light_Directional;
    public Color light_color = Color.white;
    public Color Skybox_Gradient = Color.white;
    public Color Skybox_equator = Color.white;
    public Color skybox_Ground = Color.white;
    public Color fog_color = Color.white;
    public Material _newSkybox;
    public float _intensity = 1;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    void Start()
    {
        if (isRainActivate)
        {
            obj_Rain.SetActive(true);
        }

        if (isChangeDirectionLightColor)
        {
            Light_Directional.color = light_color;
            Light_Directional.intensity = _intensity;
            RenderSettings.ambientLight = Skybox_Gradient;
            RenderSettings.ambientGroundColor = skybox_Ground;
            RenderSettings.ambientEquatorColor = Skybox_equator;
            RenderSettings.fogColor = fog_color;
            RenderSettings.skybox = _newSkybox;
        }


        // Targets go into StaticVariables so other scripts can read them without a reference to
        // this object. The per-position target and civilian health come from the active position
        // and are rewritten on each move and retry.
        StaticVariables.m_iTotalZombiestoKill = i_TotalZombieTarget;
        StaticVariables.m_iZombiesToKillInPoint = _levelDataAtPosition[currentZombiePoint].i_ZombiesCount;
        StaticVariables.m_fPeopleHealth = _levelDataAtPosition[currentZombiePoint].f_CiviliansHealth;
        // _ZombiePoint[0] must exist and carry a ZombieGenerationPointController, otherwise this
        // line throws before the player is placed.
        if (_levelDataAtPosition[currentZombiePoint]._ZombiePoint[0].GetComponent<ZombieGenerationPointController>().mZombieCharacteristics.mZombieGamePlayMode == ZombieGamePlayMode.KillCivilians)
        {
        }
        else
        {
            Debug.Log("Call SetPlayerPosition");
        }
        // The player is placed by the coroutine half a second later, so for that time the player
        // keeps its scene position.
        StartCoroutine(SetPlayerPosition(0.5f));
        for (int i = 0; i < _levelDataAtPosition[currentZombiePoint]._ZombiePoint.Length; i++)
        {
            _levelDataAtPosition[currentZombiePoint]._ZombiePoint[i].SetActive(true);
        }
        SmoothMouseLook _smoothCamObj = GameObject.FindObjectOfType<SmoothMouseLook>(); // used to set the rotation of player
        // Recoil is zeroed, then the look script's base rotation is rebuilt from the start point's
        // pitch and yaw with roll dropped, so mouse look starts from the facing of
        // _CharacterPoint.
        if (_smoothCamObj)
        {
            _smoothCamObj.recoilX = 0;
            _smoothCamObj.recoilY = 0;

            _smoothCamObj.gameObject.transform.rotation = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.rotation;
            _smoothCamObj.originalRotation = Quaternion.Euler(_smoothCamObj.gameObject.transform.eulerAngles.x, _smoothCamObj.gameObject.transform.eulerAngles.y, 0);
        }

        
    }

    /// <summary>
    /// Waits _delay seconds of scaled game time, then copies the active _CharacterPoint's position
    /// and rotation onto the FPSPlayer singleton.
    /// </summary>
    IEnumerator SetPlayerPosition(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        Debug.Log("SET POSITION");
        FPSPlayer.Instance.transform.position = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.position;
        FPSPlayer.Instance.transform.rotation = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.rotation;
    }
    /// <summary>
    /// Zombie point is the main gateway which acts as the parent of all the sphere of enemy points. so we de activate its parent first then we activate all zombie point
    /// </summary>
    public IEnumerator OnRetryAfterVideo()
    {
        // DestroyImmediate removes every active zombie at once, so none are left when the spawners
        // are reset below. The player is then moved back, healed to maximumHitPoints and re-armed.
        ZombieController[] _zombieObj = GameObject.FindObjectsOfType<ZombieController>();
        foreach (ZombieController sc in _zombieObj)
        {
            DestroyImmediate(sc.gameObject);
        }
        yield return new WaitForSeconds(0.1f);

        FPSPlayer.Instance.transform.position = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.position;
        FPSPlayer.Instance.HealPlayerAfterVideo(FPSPlayer.Instance.maximumHitPoints, false);
        FPSPlayer.Instance.PlayerWeaponsComponent.SelectWeaponBasedOnWatchVideos();

        if (GameObject.FindObjectOfType<EnemyMapHandler>())
        {
            GameObject.FindObjectOfType<EnemyMapHandler>().DeleteObjBasedOnDeletedDatas();
        }
        // Kills made at this position are taken out of the stage total. For example, a total of 12
        // with 4 made here leaves 8, and the position's target starts again from i_ZombiesCount.
        UIManager.Instance.iTotalZombieKilled = UIManager.Instance.iTotalZombieKilled - UIManager.Instance.iZombieKilledInPosition;
        UIManager.Instance.iZombieKilledInPosition = 0;
        StaticVariables.m_iZombiesToKillInPoint = _levelDataAtPosition[currentZombiePoint].i_ZombiesCount;

        // FindObjectsOfType returns only active objects by default, so only the spawners that are
        // currently active are reset.
        ZombieGenerationPointController[] _GenerationObj = GameObject.FindObjectsOfType<ZombieGenerationPointController>();
        StaticVariables.mGameState = e_GAME_STATE.GamePlay;
        foreach (ZombieGenerationPointController sc in _GenerationObj)
        {
            sc.ResetData();
        }
        SmoothMouseLook _smoothCamObj = GameObject.FindObjectOfType<SmoothMouseLook>(); // used to set the rotation of player
        if (_smoothCamObj)
        {
            _smoothCamObj.recoilX = 0;
            _smoothCamObj.recoilY = 0;
            _smoothCamObj.gameObject.transform.rotation = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.rotation;

            // Pitch limits are set 85 degrees either side of the new pitch. eulerAngles.x lies in
            // 0 to 360, so a start pitch of 10 gives limits of -75 and 95.
            _smoothCamObj.minimumX = _smoothCamObj.gameObject.transform.eulerAngles.x - 85;
            _smoothCamObj.maximumX = _smoothCamObj.gameObject.transform.eulerAngles.x + 85;

            _smoothCamObj.originalRotation = Quaternion.Euler(_smoothCamObj.gameObject.transform.eulerAngles.x, _smoothCamObj.gameObject.transform.eulerAngles.y, 0);
            // The look script is enabled only after its rotation and limits are in place.
            _smoothCamObj.enabled = true;
        }
    }



    /// <summary>
    /// ZombiePoint:
    /// When players entered into the next position(the spheres of enemy), we activate the zombie parent and de activate all the previous zombie parents 
    /// </summary>
    /// <returns></returns>
    public IEnumerator MovePlayerToNextPoint()
    {
        // At the last position the coroutine ends without changing anything. With 3 positions,
        // index 2 stops here, which keeps currentZombiePoint within the array.
        if (currentZombiePoint >= _levelDataAtPosition.Length - 1)
        {
            yield break;
        }

        // The state is PlayerMovement during the one-second pause, before the index changes.
        StaticVariables.mGameState = e_GAME_STATE.PlayerMovement;

        yield return new WaitForSeconds(1f);


        currentZombiePoint += 1;


        // Active spawners from every position are hidden. The new position's _ZombiePoint objects
        // are not turned on here; FadeInToResetPosition does that.
        ZombieGenerationPointController[] _zombieObj = GameObject.FindObjectsOfType<ZombieGenerationPointController>();
        foreach (ZombieGenerationPointController sc in _zombieObj)
        {
            sc.gameObject.SetActive(false);
        }
        StaticVariables.m_iZombiesToKillInPoint = _levelDataAtPosition[currentZombiePoint].i_ZombiesCount;

        // Index currentZombiePoint - 1 is valid because of the early exit and the increment above.
        // Each _CharacterPoint needs a parent, since that parent is what gets shown or hidden.
        _levelDataAtPosition[currentZombiePoint - 1]._CharacterPoint.parent.gameObject.SetActive(false);
        _levelDataAtPosition[currentZombiePoint]._CharacterPoint.parent.gameObject.SetActive(true);

        StaticVariables.m_fPeopleHealth = _levelDataAtPosition[currentZombiePoint].f_CiviliansHealth;
        // The choice of buttons depends only on the game mode of the new position's first spawner.
        if (_levelDataAtPosition[currentZombiePoint]._ZombiePoint[0].GetComponent<ZombieGenerationPointController>().mZombieCharacteristics.mZombieGamePlayMode == ZombieGamePlayMode.KillCivilians)
        {
            UIManager.Instance.SetButtonsBasedOnSavePeople(true);
        }
        else
        {
            UIManager.Instance.SetButtonsBasedOnSavePeople(false);
        }
        // Moving the player is handed to the navmesh script on the player object; this coroutine
        // does not wait for the move to finish.
        FPSPlayer.Instance.gameObject.GetComponent<PlayerNavmeshScript>().SetPlayerToMove();
    }


    /// <summary>
    /// Fades in, waits a quarter second, snaps the player and camera to the active position and
    /// turns on its spawn objects. It then returns the state to GamePlay and fades out.
    /// </summary>
    public IEnumerator FadeInToResetPosition()
    {
        UIManager.Instance.FadeIn();


        yield return new WaitForSeconds(0.25f);
        SmoothMouseLook _smoothCamObj = GameObject.FindObjectOfType<SmoothMouseLook>(); // used to set the rotation of player
        // During a boss fight, the first entry of _MoveWayPointForPlayer is used in place of
        // _CharacterPoint, so that array must not be empty then.
        if (StaticVariables.sv_bBossFight)
        {
            Debug.Log("NAME OF TRANSFORM: " + _levelDataAtPosition[currentZombiePoint]._MoveWayPointForPlayer[0].transform.name);
            FPSPlayer.Instance.transform.position = _levelDataAtPosition[currentZombiePoint]._MoveWayPointForPlayer[0].transform.position;
            FPSPlayer.Instance.transform.rotation = _levelDataAtPosition[currentZombiePoint]._MoveWayPointForPlayer[0].transform.rotation;
        }
        else
        {
            FPSPlayer.Instance.transform.position = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.position;
            FPSPlayer.Instance.transform.rotation = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.rotation;
        }
        for (int i = 0; i < _levelDataAtPosition[currentZombiePoint]._ZombiePoint.Length; i++)
        {
            _levelDataAtPosition[currentZombiePoint]._ZombiePoint[i].SetActive(true);
        }
        if (_smoothCamObj)
        {
            _smoothCamObj.recoilX = 0;
            _smoothCamObj.recoilY = 0;
            if (StaticVariables.sv_bBossFight)
            {

                _smoothCamObj.gameObject.transform.rotation = _levelDataAtPosition[currentZombiePoint]._MoveWayPointForPlayer[0].transform.rotation;
                Debug.Log("TURN");
            }
            else
            {
                _smoothCamObj.gameObject.transform.rotation = _levelDataAtPosition[currentZombiePoint]._CharacterPoint.rotation;
            }
            // This is the same pitch clamp as the retry, but 80 degrees wide: a pitch of 350 gives
            // limits of 270 and 430.
            _smoothCamObj.minimumX = _smoothCamObj.gameObject.transform.eulerAngles.x - 80;
            _smoothCamObj.maximumX = _smoothCamObj.gameObject.transform.eulerAngles.x + 80;

            _smoothCamObj.originalRotation = Quaternion.Euler(_smoothCamObj.gameObject.transform.eulerAngles.x, _smoothCamObj.gameObject.transform.eulerAngles.y, 0);
        }

        // The state returns to GamePlay 0.1 seconds after the snap. The final 0.2 second wait only
        // delays the end of the coroutine.
        yield return new WaitForSeconds(0.1f);
        StaticVariables.mGameState = e_GAME_STATE.GamePlay;
        UIManager.Instance.FadeOut();
        yield return new WaitForSeconds(0.2f);
    }
}


/// <summary>
/// Inspector data for one player position. LevelData reads i_ZombiesCount, f_CiviliansHealth,
/// _CharacterPoint and _ZombiePoint, and reads _MoveWayPointForPlayer only during a boss fight.
/// </summary>
[Serializable]
public class LevelDataAtPosition
{
    /// <summary>
    /// Copied into StaticVariables.m_iZombiesToKillInPoint on start, on each move and on each
    /// retry.
    /// </summary>
    public int i_ZombiesCount;

    /// <summary>
    /// Copied into StaticVariables.m_fPeopleHealth when this point becomes active.
    /// </summary>
    public float f_CiviliansHealth=100;

    public Transform _CharacterPoint;

    public GameObject[] _ZombiePoint;

    public GameObject[] _MoveWayPointForPlayer;

    public GameObject[] _MoveWayPointForBoss;
}

/// <summary>
/// Serialized settings for one zombie. Of these fields, LevelData reads only mZombieGamePlayMode,
/// through the first spawner of a position.
/// </summary>
[Serializable]
public class ZombieCharacteristics
{
    [HideInInspector]
    public float _fHealthVal=100;
    public float _fAttackVal = 10;

    public ZombieFunctioningType mZombieFunctioningType;
    /// <summary>
    /// Defaults to KillPlayer; KillCivilians makes MovePlayerToNextPoint show the save-people
    /// buttons.
    /// </summary>
    public ZombieGamePlayMode mZombieGamePlayMode = ZombieGamePlayMode.KillPlayer;
    public float _fIdleTime;
    public float _fWalkTime;

    public GameObject[] mPathFollowArray;

    public Transform obj_Civilians;

    public int mi_numberOfAttacks;
}
