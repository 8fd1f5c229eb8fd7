/*
 * Moves a soldier around a looping list of waypoints chosen by its spawn id, then hands it to
 * enemy_attacking_1 once it reacts or is hit. Update walks toward the current target and starts an
 * idle animation on arrival. Two flags then track the awaited Animator state, first until it is
 * entered and then until it is left. check_end_state picks the next step from the name of that
 * state. my_spawn_id must be set before request_for_next_pos runs, and Start schedules that call
 * 0.01 to 0.3 seconds after the object starts.
 */
using UnityEngine;

public class enemy_movement2 : MonoBehaviour {

	public float speed = 15f;
	public Animator anim_controller;
	position_distributor normal_pos_distributor;
	
	Transform target_transform;
	int mover_pos_number = -1;
	/// <summary>
	/// Animator state names that current_state_name is compared against: idle, hit while walking,
	/// reaction, and hit while idle.
	/// </summary>
	string[] states = new string[]{ "idle_state", "hit_state" , "first_reaction_state" , "hit_state_2" };
	string current_state_name = string.Empty;
	bool is_normal_moving = false;
	/// <summary>
	/// Index into the waypoint list; starting at -1 makes the first request pick index 0.
	/// </summary>
	int switcher = -1;
	array_class_of_trans wandering_class_trans;
	/// <summary>
	/// waiting_end_state waits for a state to end, and wait_for_anim_start first waits for it to
	/// begin, so an end is not detected before the transition has started.
	/// </summary>
	bool waiting_end_state = false,wait_for_anim_start,has_reacted,is_hitted;
	int counter;
	bool golden_bullet_start;
	int my_spawn_id_is = -1;

	void Awake()
	{

	}

	void Start () {

		normal_pos_distributor = GameObject.FindGameObjectWithTag ("dest_wand").GetComponent<position_distributor>();
		wandering_class_trans = GameObject.FindGameObjectWithTag ("dest_wand").GetComponent<array_class_of_trans>();
		Invoke("request_for_next_pos",Random.Range(0.01f,0.3f));
	}
	void OnEnable() {

	}
	void Update () {
		golden_bullet_start = false;
		start_movement ();
		if (is_normal_moving) {
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, target_transform.position, step);
			transform.LookAt (target_transform);
			counter++;
			// Arrival is checked every fifth frame; within 0.2 units the soldier stops and idles.
			if (counter >= 5) {
				counter = 0;
				float distance = Vector3.Distance(transform.position,target_transform.position);
				if(distance <= 0.2f) {
					is_normal_moving = false;
					play_idle_anim();
				}
			}
		}
		if (waiting_end_state) {// ANIMATION END
			if(wait_for_anim_start) {// ANIMATION START
				// Skips the end check until the awaited state has actually begun.
				if(anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)) {
					wait_for_anim_start = false;
				}
			} else {
				check_end_state();
			}
		}
	}


	/// <summary>
	/// Runs once the awaited state is no longer current. Idle leads to the next waypoint, and the
	/// first hit leads to a single reaction. The reaction, or a hit while idle, disables this
	/// script and enables enemy_attacking_1 with the same spawn id.
	/// </summary>
	public void check_end_state() {// ANIMATION END
		if(!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)) {
			waiting_end_state = false;//stop the wait for end of animation
			if(current_state_name == states[0]) {
				anim_controller.SetFloat("mover_speed",0.2f);
				request_for_next_pos();
			} else if(current_state_name == states[1]) {
				anim_controller.SetBool("being_hit",false);
				// has_reacted makes the reaction play at most once per soldier.
				if(!has_reacted) {
					has_reacted = true;
					anim_controller.SetBool("being_react",true);
					if(Random.Range(0,3) == 1) {
						anim_controller.SetFloat("rand_reaction",1f);
					} else {
						anim_controller.SetFloat("rand_reaction",0f);
					}
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states[2];
				}
			} else if(current_state_name == states[2]) {
				anim_controller.SetBool("being_react",false);
				this.enabled = false;
				if(GetComponent<enemy_attacking_1>() != null) {
					GetComponent<enemy_attacking_1>().enabled = true;
					GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
				}
			} else if(current_state_name == states[3]) {
				anim_controller.SetFloat("mover_speed",0.2f);
				anim_controller.SetBool("being_hit",false);
				this.enabled = false;
				if(GetComponent<enemy_attacking_1>() != null) {
					GetComponent<enemy_attacking_1>().enabled = true;
					GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
				}
			}
		}
	}


	public void play_idle_anim() {
		int rand = Random.Range(0,3);
		anim_controller.SetFloat("rand_idle",rand);
		anim_controller.SetFloat("mover_speed",0.1f);
		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states[0];
	}

	public void move_to_next_pos() {
		anim_controller.SetFloat("mover_speed",0.2f);
		is_normal_moving = true;
	}
	/// <summary>
	/// Advances switcher cyclically; with 4 waypoints it goes -1, 0, 1, 2, 3, 0. The list is the
	/// entry at my_spawn_id_is, so the id must be set first.
	/// </summary>
	public void request_for_next_pos() {
		int length = wandering_class_trans.class_of_trans_array[my_spawn_id_is].trasn.Length;
		length -= 1;
		if (switcher == length) {
			switcher = 0;
		} else {
			switcher++;
		}
		Transform next_transform = wandering_class_trans.class_of_trans_array[my_spawn_id_is].trasn[switcher];
		next_pos_is (next_transform,switcher);
	}
	public void next_pos_is(Transform target_transform_is,int next_pos_number) {
		target_transform = target_transform_is;
		anim_controller.SetFloat("mover_speed",0.2f);
		is_normal_moving = true;
	}
	public void hit_play_2() {
		if (!is_hitted) {
			is_hitted = true;
		}
		if (is_normal_moving) {
			is_normal_moving = false;
			anim_controller.SetBool ("being_hit", true);
			waiting_end_state = true;
			wait_for_anim_start = true;
			current_state_name = states[1];
		} else {
			// A mover_speed below 0.11 means play_idle_anim set it to 0.1, so the soldier is
			// idling; otherwise no hit animation plays.
			if(anim_controller.GetFloat("mover_speed") < 0.11f) {
				anim_controller.SetBool ("being_hit", true);
				waiting_end_state = true;
				wait_for_anim_start = true;
				current_state_name = states[3];
			}
		}
	}
	public void start_action() {
		if(is_hitted) {
			return;
		}
		if (is_normal_moving) {
			is_normal_moving = false;
			if(!has_reacted) {
				has_reacted = true;
				anim_controller.SetBool("being_react",true);
				if(Random.Range(0,3) == 1) {
					anim_controller.SetFloat("rand_reaction",1f);
				} else {
					anim_controller.SetFloat("rand_reaction",0f);
				}
				waiting_end_state = true;
				wait_for_anim_start = true;
				current_state_name = states[2];
			}
		} else {
			if(anim_controller.GetFloat("mover_speed") < 0.11f) {
				anim_controller.SetFloat("mover_speed",0.2f);

				anim_controller.SetBool("running",true);
				anim_controller.SetBool("being_hit",false);
				this.enabled = false;
				if(GetComponent<enemy_attacking_1>() != null) {
					GetComponent<enemy_attacking_1>().enabled = true;
					GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
				}

			}
		}
	}
	/// <summary>
	/// Only stops walking; no animation or wait state is changed.
	/// </summary>
	public void stop_movement() {
		is_normal_moving = false;
		golden_bullet_start = true;
	}
	public void start_movement() {
	}
	public void release_position() {
	}

	public void my_spawn_id(int id) {
		my_spawn_id_is = id;
	}

	
	
}
