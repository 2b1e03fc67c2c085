using UnityEngine;

/// <summary>
/// The player's look: recoil, pitch limits and the rotation the look starts from.
/// </summary>
public class SmoothMouseLook : MonoBehaviour
{
	public float recoilX, recoilY;
	public float minimumX = -60, maximumX = 60;
	public Quaternion originalRotation;
}
