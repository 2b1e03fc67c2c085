using UnityEngine;

/// <summary>
/// Takes the player on to the next combat point.
/// </summary>
public class PlayerNavmeshScript : MonoBehaviour
{
	public void SetPlayerToMove()
	{
		StartCoroutine(LevelData.Instance.FadeInToResetPosition());
	}
}
