/*
 * Serializable containers for a level's target count and time string.
 */
using UnityEngine;

[System.Serializable]
public class LevelDetailsClass
{
    public LevelDetails _Myleveldata;
}
[System.Serializable]
public class LevelDetails
{

    public int TotalTraget;
    public string TotalTime;
}
