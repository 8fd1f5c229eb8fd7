using UnityEngine;

/// <summary>
/// The player's bullets; Instance is the one in the level.
/// </summary>
public class bullet_manager : MonoBehaviour {

	public static bullet_manager Instance;

	public float bullet_damage_capacity = 10f;

	void Awake () {
		Instance = this;
	}
}
