/*
 * Makes an enemy gun aim at the player's stored position and start firing once the player comes
 * within min_distance, checked every fifth frame, while the GUI is in start_game mode. A gun
 * without has_rocket fires only bullets. A rocket gun switches at random between bullets and
 * rockets, re-rolling after 50 bullets or after each rocket. Every shot spawns at a random muzzle
 * point and targets the stored position, offset by 0 to 3 units in x and y.
 */
using UnityEngine;
using System.Collections;

public class enemy_weapon_controller : MonoBehaviour {
	
	public GameObject bullet_prefab;
	public Transform[] bullet_pos;
	Transform player;
	public float min_distance;
	Vector3 player_pos;
	int counter = 0;
	bool can_fire = false;
	public float fire_rate = 0.04f;
	float next_fire_time;
	public bool has_rocket = false;
	public GameObject rocket_prefab;
	float simple_fire_rate,rocket_fire_rate;
	bool fire_rocket_on = false;
	int number_of_fire = 0;
	InGameGUI gui_script;
	int bullet_counter = 0;
	public GameObject muzzle;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("first_person").transform;
		// The target position is captured once here; get_player_pos refreshes it.
		player_pos = player.position;
		if (has_rocket) {
			simple_fire_rate = fire_rate;
			// In rocket mode, shots are at least 3 seconds apart.
			rocket_fire_rate = 3f;
			int is_rand = Random.Range(0,2);
			switch (is_rand) {
			case 0:
				fire_rocket_on = false;
				fire_rate = simple_fire_rate;
				break;
			case 1:
				fire_rocket_on = true;
				fire_rate = rocket_fire_rate;
				break;
			}
		}
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(gui_script.Mode != (int)InGameGUI.game_mode.start_game) {
			return;
		}
		this.transform.LookAt (player_pos);
		if (!can_fire) {
			counter++;
			if(counter >= 5) {
				counter = 0;
				// Distance is measured from this object's root, not from the gun itself.
				float dist = Vector3.Distance(player.transform.position, this.transform.root.gameObject.transform.position);
				if(dist < min_distance) {
					can_fire = true;
				}
			}
		} else {
			shoot ();
		}
	}
	IEnumerator flash_the_muzzel(){
		muzzle.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		muzzle.gameObject.SetActive(false);
	}

	public void shoot() {
		if (!has_rocket) {
			// A shot is allowed once fire_rate seconds have passed since the last one, so with
			// 0.04 the frame rate is usually the real limit.
			if(Time.time > next_fire_time + fire_rate)
			{
				next_fire_time = Time.time;
				int rand_bullet = Random.Range(0,bullet_pos.Length);
				GameObject bullet_object = Instantiate(bullet_prefab,bullet_pos[rand_bullet].position,Quaternion.identity);
				StartCoroutine(flash_the_muzzel());
				enemy_bullet_mover mover_script = bullet_object.GetComponent<enemy_bullet_mover>();
				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_fire_sound");
				// Random.Range(0,4) with ints gives 0 to 3, so shots land at or above and to the
				// positive x side of the target.
				mover_script.target = new Vector3(player_pos.x + Random.Range(0,4),player_pos.y + Random.Range(0,4),player_pos.z);
			}
		} else {
			if(!fire_rocket_on) {
				if(Time.time > next_fire_time + fire_rate)
				{
					next_fire_time = Time.time;
					int rand_bullet = Random.Range(0,bullet_pos.Length);
					GameObject bullet_object = Instantiate(bullet_prefab,bullet_pos[rand_bullet].position,Quaternion.identity);
					StartCoroutine(flash_the_muzzel());
					GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_fire_sound");
					enemy_bullet_mover mover_script = bullet_object.GetComponent<enemy_bullet_mover>();
					mover_script.target = new Vector3(player_pos.x + Random.Range(0,4),player_pos.y + Random.Range(0,4),player_pos.z);
					
					number_of_fire++;
					can_fire_change(50);
					bullet_counter ++;
					// Only the first bullet from this gun sends the heavy-fire message to the main
					// camera.
					if(bullet_counter == 1){
						Camera.main.SendMessage("play_under_heavy_fire",SendMessageOptions.DontRequireReceiver);
					}
				}
			} else {
				if(Time.time > next_fire_time + fire_rate)
				{
					next_fire_time = Time.time;
					int rand_bullet = Random.Range(0,bullet_pos.Length);
					GameObject bullet_object = Instantiate(rocket_prefab,bullet_pos[rand_bullet].position,Quaternion.identity);
					enemy_bullet_mover mover_script = bullet_object.GetComponent<enemy_bullet_mover>();
					mover_script.target = new Vector3(player_pos.x + Random.Range(0,4),player_pos.y + Random.Range(0,4),player_pos.z);
					bullet_object.transform.LookAt(mover_script.target);
					
					number_of_fire++;
					can_fire_change(1);
				}
			}
		}
	}

	public void start_firing() {
		can_fire = true;
	}
	/// <summary>
	/// Once max shots have been fired in the current mode, picks bullet or rocket mode with equal
	/// odds and resets the count.
	/// </summary>
	public void can_fire_change(int max) {
		if (number_of_fire >= max) {
			number_of_fire = 0;
			int is_rand = Random.Range(0,2);
			switch (is_rand) {
			case 0:
				fire_rocket_on = false;
				fire_rate = simple_fire_rate;
				break;
			case 1:
				fire_rocket_on = true;
				fire_rate = rocket_fire_rate;
				break;
			}
		}
	}

	public void get_player_pos() {
		player = GameObject.FindGameObjectWithTag ("first_person").transform;
		player_pos = player.position;
	}
}
