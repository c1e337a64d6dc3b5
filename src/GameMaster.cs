using UnityEngine;

/// <summary>
/// The game master that GunBehaviour holds; nothing calls a member of it.
/// </summary>
public class GameMaster : MonoBehaviour {
}
