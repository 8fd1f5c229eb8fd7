using UnityEngine;

/// <summary>
/// The player's health and gun.
/// </summary>
public class player_properties : MonoBehaviour {

	public float max_health = 100f;

	public float health = 100f;

	public GameObject gun;

	public void use_medic_kit() {
		health = max_health;
	}

	public void hide_gun() {
		gun.SetActive(false);
	}
}
