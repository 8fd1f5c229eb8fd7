/*
 * Runs a level's enemy waves. Awake picks the level, with 0 counting as 1, and sets the rocket
 * total; Start caches the spawn points. In Update a new wave starts only when, checked every fifth
 * frame, no objects tagged enemy_soldier or Enemy remain. The wave then spawns a random number of
 * soldiers at successive start positions, one per frame. Each finished wave can add one heli and
 * one humvee, and after the last wave the remaining helis come at once.
 */
using UnityEngine;

public class enemy_spawner : MonoBehaviour {

	public int[] number_of_waves;
	public GameObject enemy_soldier_prefab;
	int min_enemies = 0;
	array_start_pos start_positions_script;
	int counter = 0;
	bool can_gen_enemies = false;
	int number_to_generate = 0;
	int start_rand = 0;
	int max_start_pos;
	[HideInInspector]
	public bool waves_completed = false;
	int current_wave = 0,max_waves = 0,level_no;
	public static int max_rockets;
	public GameObject humvee_prefab;
	public int[] number_of_humvees;
	class_of_trans start_pos_script;
	int max_humvee_start_pos;
	int humvee_rand_pos;
	int humvee_generated = 0;

	public int[] number_of_helis;
	class_of_trans heli_start_pos;
	int max_heli_start_pos,ran_heli_start_pos,heli_generated;
	public GameObject heli_prefab;
	public int[] max_number_of_waves;
	int max_of_wave;
	InGameGUI gui_script;
	bool wave_active;
	void Awake()
	{
		level_no = GameManager.level_no;
		if (level_no == 0) {
			level_no = 1;
		}
		// The rocket total is the level's helis plus humvees, e.g. 2 + 1 = 3; 3 is also the
		// fallback when either array is too short.
		if (level_no < number_of_helis.Length && level_no < number_of_humvees.Length) {
			max_rockets = number_of_helis[level_no] + number_of_humvees[level_no];
		} else {
			max_rockets = 3;
			Debug.Log("problem is with the level number and array in enemy_spawner");
		}
		if (!PlayerPrefs.HasKey ("saved_missiles")) {
			PlayerPrefs.SetInt("saved_missiles",0);
		}

		if(GameObject.FindGameObjectWithTag("ingamegui") != null) {
			gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
			// The GUI receives the level's count before the missiles saved in PlayerPrefs are
			// added to max_rockets below.
			gui_script.total_level_rockets = max_rockets;
		} else {
			Debug.Log ("enemy spawner::: issue in finding ingamegui script");
		}

		int saved_missiles_is = PlayerPrefs.GetInt ("saved_missiles", 0);
		max_rockets = saved_missiles_is + max_rockets;
	}
	void Start () {
		waves_completed = false;
		can_gen_enemies = false;
		start_positions_script = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos> ();
		max_start_pos = start_positions_script.array_enemy_pos.Length;
		max_waves = number_of_waves[level_no];
		current_wave = 0;
		start_pos_script = GameObject.FindGameObjectWithTag ("humvee_spawn_pos").GetComponent<class_of_trans> ();
		max_humvee_start_pos = start_pos_script.trasn.Length;
		humvee_rand_pos = Random.Range (0, max_humvee_start_pos);

		heli_start_pos = GameObject.FindGameObjectWithTag ("heli_spawn_pos").GetComponent<class_of_trans> ();
		max_heli_start_pos = heli_start_pos.trasn.Length;
		ran_heli_start_pos = Random.Range (0, max_heli_start_pos);
		// When the array has no entry for this level, max_of_wave becomes a value from 10 to 14.
		if(level_no < max_number_of_waves.Length && level_no > 0) {
			max_of_wave = max_number_of_waves[level_no];
		} else {
			max_of_wave = Random.Range(10,15);
			Debug.Log("maximum number of waves is not defined in aray");
		}
		number_to_generate = number_of_waves[level_no];
	}
	
	// Update is called once per frame
	void Update () {
		// Once all waves are done, Update returns early every frame.
		if (current_wave >= max_waves) {
			if(!waves_completed) {
				GameManager.waves_completed = true;
			}
			waves_completed = true;
			return;
		}
		if (!can_gen_enemies) {
			counter++;
			if (counter >= 5) {
				GameObject[] total_enemy_spawned = GameObject.FindGameObjectsWithTag("enemy_soldier");	
				GameObject[] total_heli_spawned = GameObject.FindGameObjectsWithTag("Enemy");


				if (total_enemy_spawned.Length <= min_enemies && total_heli_spawned.Length <= min_enemies) {
					wave_active = true;
					// Random.Range with ints excludes the upper bound, so a wave has 0 to
					// max_of_wave - 1 soldiers; with 0 the wave ends at once.
					number_to_generate = Random.Range(0,max_of_wave);
					start_rand = Random.Range(0,max_start_pos);
start_rand = 0;
					can_gen_enemies = true;
				}
			}
		} else {
			if(wave_active) {
				// Sent once per wave, on the first frame after the wave is triggered.
				start_positions_script.gameObject.transform.root.SendMessage("enable_next_wave");// this will play next wave
				wave_active = false;
			}
			if(number_to_generate > 0) {
				// One soldier per frame. start_rand is also sent as its spawn id, which selects
				// its waypoint list in enemy_movement2, and it wraps at max_start_pos.
				GameObject enemy_object = Instantiate(enemy_soldier_prefab,start_positions_script.array_enemy_pos[start_rand].position,Quaternion.identity);
				enemy_object.SendMessage("start_shooting",SendMessageOptions.DontRequireReceiver);
				enemy_object.SendMessage ("my_spawn_id", start_rand);
				start_rand++;
				number_to_generate--;
				if(start_rand >= max_start_pos) {
					start_rand = 0;
				}
			} else {
				// A wave counts as finished once its soldiers have all been spawned, not when they
				// die; the next wave waits for the field to empty again.
				can_gen_enemies = false;
				current_wave++;
				if(heli_generated < number_of_helis[level_no]) {
					make_heli();
					heli_generated += 1;
				}
				if(humvee_generated < number_of_humvees[level_no]) {
					make_humvee();
					humvee_generated += 1;
				}
				// Finishing the last wave sets the global flag and spawns every heli not yet made
				// right away; the humvee count is only advanced.
				if(current_wave >= max_waves) {
					GameManager.waves_completed = true;
					while(humvee_generated < number_of_humvees[level_no]) {
						humvee_generated += 1;
					}
					while(heli_generated < number_of_helis[level_no]) {
						make_heli();
						heli_generated += 1;
					}
				}
			}
		}
	}
	public void make_humvee() {
		if (humvee_prefab != null) {
			// Spawns 1 to trasn.Length humvees at successive spawn points. Each is bound to that
			// point's path object, which is activated and given the humvee as animationObject.
			int number_of_humvee = Random.Range(1,start_pos_script.trasn.Length+1);
			if(number_of_humvee >= start_pos_script.trasn.Length+1) {
				number_of_humvee = start_pos_script.trasn.Length;
			}
			for(int i = 0;i < number_of_humvee ;i++) {
				GameObject humvee_object = Instantiate(humvee_prefab,start_pos_script.trasn[humvee_rand_pos].position,Quaternion.identity);
				GameObject humvee_path = start_pos_script.trans_path[humvee_rand_pos];
				humvee_path.GetComponent<CameraPathAnimator>().animationObject = humvee_object.transform;
				humvee_path.SetActive(true);
				humvee_object.SendMessage("set_humvee_path",humvee_path);
				humvee_object.SendMessage("set_spawn_id",humvee_rand_pos);
				humvee_rand_pos++;
				if(humvee_rand_pos >= max_humvee_start_pos) {
					humvee_rand_pos = 0;
				}
			}
		}
	}


	public void make_heli() {
		if (heli_prefab != null) {
			GameObject heli_object = Instantiate(heli_prefab,heli_start_pos.trasn[ran_heli_start_pos].position,Quaternion.identity);
			heli_object.SendMessage("my_spawn_id",ran_heli_start_pos);
			ran_heli_start_pos++;
			if(ran_heli_start_pos >= max_heli_start_pos) {
				ran_heli_start_pos = 0;
			}
		}
	}
	
	/// <summary>
	/// Schedules one make_humvee per level humvee at 10-second steps, e.g. 3 humvees at 10, 20 and
	/// 30 seconds; invoke_heli does the same with 12-second steps.
	/// </summary>
	public void invoke_humvees() {
		humvee_rand_pos = Random.Range (0, max_humvee_start_pos);
		if(number_of_humvees[level_no] > 0) {
			for(int i = 1;i <= number_of_humvees[level_no];i++) {
				Invoke ("make_humvee", i*10);
			}
		}
	}

	public void invoke_heli() {
		for(int i = 1;i <= number_of_helis[level_no];i++) {
			Invoke ("make_heli", i*12);
		}
	}

	/// <summary>
	/// Places soldiers at the humvee's wait points in turn, wrapping to 0, and detaches the
	/// matching enemy_move transform; their ids continue from start_rand.
	/// </summary>
	public void make_enemies(GameObject humvee) {
		int humvee_soldiers = max_number_of_waves[level_no];
		humvee_soldiers = Random.Range(1, max_number_of_waves[level_no]);
		// The assignments above are overwritten; exactly two soldiers come from each humvee,
		// counted apart from max_of_wave, the most soldiers a wave may have.
		humvee_soldiers = 2;
		int change =0;
		Transform[] wait_points =humvee.GetComponent<class_of_trans>().trasn;
		int length = wait_points.Length;
		while (humvee_soldiers > 0) {
		
			GameObject enemy_object = Instantiate(enemy_soldier_prefab, wait_points [change].position, Quaternion.identity);
		
			enemy_object.SendMessage ("start_shooting", SendMessageOptions.DontRequireReceiver);
			enemy_object.SendMessage ("my_spawn_id", start_rand);
			humvee.GetComponent<class_of_trans>().enemy_move[change].parent = null;
			change++;
			start_rand++;
			humvee_soldiers--;
			if(change >= length) {
				change = 0;
			}
			if (start_rand >= max_start_pos) {
				start_rand = 0;
			}
		}
	}





}
