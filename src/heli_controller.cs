/*
 * Tracks a heli's health. When damage_is takes it below zero, it counts the kill in GameManager,
 * passes the same damage to each linked enemy, plays a blast sound, untags itself and destroys its
 * parent.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour {

	public GameObject[] enemy_in_tower = new GameObject[0];
	Transform player;
	bool flying;
	int counter = 0;
	int my_pos_id = -1;
	public int total_health = 999;//999
	bool need_rotation;
	bool is_destroyed;
	Transform temp_target;
	int enemy_count;
	
	// Use this for initialization
	void Start () {
		enemy_count = enemy_in_tower.Length;
	}
	
	// Update is called once per frame
	void Update () {

	
	}
	public void explode()
	{
		
		
	}

	public void damage_is(int damage_amount)
	{
		if (is_destroyed) {
				return;
		}
		total_health -= damage_amount;
		// Health must drop below zero, so exactly 999 damage leaves it at 0 and still alive.
		if (total_health < 0 && !is_destroyed) { // destroy the heli
			is_destroyed = true;
			GameManager.heli_destroyed++;
			foreach(GameObject enemy in enemy_in_tower) {
				if(enemy != null) {
					enemy.SendMessage("damage_is",damage_amount);
				}
			}
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("building_blast_sound");
			this.gameObject.tag = "Untagged";
			if(this.gameObject.transform.parent != null) {
				Destroy(this.gameObject.transform.parent.gameObject);
			}
		}
	}
	
	
	
	public void my_spawn_id(int id) {
		my_pos_id = id;
	}
}
