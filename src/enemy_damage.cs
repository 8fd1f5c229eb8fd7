using UnityEngine;

/// <summary>
/// The soldier's health. A dead soldier is tagged dead_soldier, so the waves and the win check no
/// longer count it, and takes no more damage.
/// </summary>
public class enemy_damage : MonoBehaviour {

	public float health = 100f;

	[HideInInspector]
	public bool is_dead = false;

	Animator anim;

	void Awake () {
		anim = GetComponentInChildren<Animator>();
	}

	public void damage_is(float damage_amount) {
		if (is_dead) {
			return;
		}
		health -= damage_amount;
		if (health <= 0) {
			die();
		}
	}

	public void die_with_building() {
		die();
	}

	public void die_with_barrel_explosion() {
		die();
	}

	void die() {
		if (is_dead) {
			return;
		}
		is_dead = true;
		gameObject.tag = "dead_soldier";
		GameManager.soldier_killed++;
		if (anim != null) {
			anim.SetBool("dead", true);
		}
		// The patrol stops, so the body does not walk on.
		if (GetComponent<enemy_movement2>() != null) {
			GetComponent<enemy_movement2>().enabled = false;
		}
	}
}
