using UnityEngine;

/// <summary>
/// Bullet hit state; GunBehaviour.Shoot sets isKilled on every shot.
/// </summary>
public class AS_BulletHiter : MonoBehaviour {
	public static bool isKilled;
}
