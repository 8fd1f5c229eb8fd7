/*
 * Drives one enemy soldier: it walks straight toward an attack point picked by its spawn id, then
 * loops a shooting animation, firing bullets at the player, and then a crouch animation. A small
 * state machine built from waiting_end_state, wait_for_anim_start and current_state_name tracks
 * the Animator. It first waits for the Animator to enter the named state, acts while that state
 * runs, and then check_end_state picks the next state once the Animator has left it. my_spawn_id
 * must be called before Start, because the default of -1 is not a valid index into the attack
 * positions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class enemy_attacking_1 : MonoBehaviour {
	public float speed = 5f;
	public bool i_am_alarmed=false;
	bool once;
	public Animator anim_controller;
	private int mover_pos_number = -1;
	/// <summary>
	/// Index 0 is shooting, 1 is crouching and 2 is the hit reaction; check_end_state compares
	/// current_state_name against these entries.
	/// </summary>
	private string[] states = new string[]{ "shooting_state", "crouch_state","hit_state","idle_1" };
	private string current_state_name = string.Empty;
	private int my_spawn_id_is = -1;
	private int max_shooting_allowed = 5; 
	private NavMeshAgent agent;
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos ;
	private position_distributor pos_distributor;
	public Transform muzzle;
	private Transform target_transform;
	private bool waiting_end_state = false;
	private bool wait_for_anim_start = false;
	private int counter;
	private dest_positions attacking_pos_class;
	private bool is_running = false;
	private int shoot_counter;
	private int temp_int;
	private bool pos_bool=true;
	private Transform player_transform;
	private bool golden_bullet_start;
	private Vector3 temp_pos;
	[HideInInspector]
	public bool player_is_near=true;
	private int pos_int_count;
	private int frames_in_state=0;
	private bool wait=false;
	private RaycastHit hit;
	private bool no_player=false;
	Transform cam_transform;
	private int bullet_count=0;
	private int hit_bullet_count=0;
	private GameObject enemy_alarm_manager_obj;

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		attacking_pos_class = GameObject.FindGameObjectWithTag ("dest_pos").GetComponent<dest_positions> ();
	}

	void Start()
	{
		request_for_next_attacking_pos ();
		player_transform = GameObject.FindGameObjectWithTag ("first_person").transform;
		cam_transform = GameObject.FindGameObjectWithTag ("first_person_cam").transform;
		enemy_alarm_manager_obj = GameObject.FindGameObjectWithTag ("alarm_manager");
	}


	void Update() {

		// Soldiers re-tagged as dead and a finished game stop all movement and firing here.
		if (this.gameObject.tag == "dead_soldier"){return;}
		if (game_data.is_game_end){return;}

		if (golden_bullet_start){
			golden_bullet_start = false;
			start_movement();
		}
		// Movement moves the transform directly with MoveTowards rather than letting the agent
		// follow a path. At speed 5 and a 0.02 s frame, a step is 0.1 units.
		if(is_running){
			var step = speed * Time.deltaTime; 
			transform.position = Vector3.MoveTowards (transform.position, target_transform.position, step);
			transform.LookAt (target_transform);
			counter++;
			// Arrival is tested only every fifth frame. With a 0.5-unit travel between checks at
			// the example speed, the 0.2 threshold still catches arrival because MoveTowards stops
			// exactly on the target.
			if(counter>=5){
				counter=0;
				float distance = Vector3.Distance(transform.position, target_transform.position);
				if(distance <=0.2f)
				{
					agent.ResetPath();
					is_running  =  false;
					start_attack ();
				}
			}
		}
		if(waiting_end_state){
			if(wait_for_anim_start){
				if(anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)){
					// While the player is not near, the soldier idles inside the state without
					// advancing frames_in_state, so the state never ends from here.
					if(player_is_near == false){
						anim_controller.SetBool ("Idle",true);
					}else{
						anim_controller.SetBool ("Idle",false);
						// frames_in_state counts frames spent in the state. With the limit at 1 it
						// goes 0, 1, 2, and the third frame clears wait_for_anim_start so
						// check_end_state takes over.
						if(frames_in_state <= max_shooting_allowed)
						{
							frames_in_state++;
						}else{
							temp_pos = new Vector3(cam_transform.position.x+Random.Range(-max_shooting_allowed,max_shooting_allowed),cam_transform.position.y+Random.Range(-max_shooting_allowed,max_shooting_allowed),cam_transform.position.z);
							wait_for_anim_start = false;
							frames_in_state = 0;
							if(no_player){
								gameObject.SendMessage("player_find");
							}
						}
						// pos_bool starts true, so this branch runs only on the first in-state
						// frame.
						if(pos_bool){
							temp_pos = new Vector3(cam_transform.position.x+Random.Range(-max_shooting_allowed,max_shooting_allowed),cam_transform.position.y+Random.Range(-max_shooting_allowed,max_shooting_allowed),cam_transform.position.z);
							pos_bool = false;
						}
						// wait is raised by true_bool, which is scheduled again on every in-state
						// frame. Each frame that finds it true fires exactly one bullet.
						if(wait)
						{
							wait = false;
							transform.LookAt( player_transform.position);
							anim_controller.speed = 0.7f;
							// The global alarmed counter is increased only once per soldier.
							if(i_am_alarmed == false)
							{
								i_am_alarmed = true;
								enemy_alarm_manager.enemy_alarmed++;
							}
							GameObject firing_bullet = Instantiate(bullet_prefab, bullet_fire_pos.position,Quaternion.identity);
							enemy_alarm_manager.bullets_count_enemy++;
							enemy_alarm_manager_obj.SendMessage("check_for_sound");
							enemy_bullet_mover temp_controller = firing_bullet.GetComponent<enemy_bullet_mover> ();
							StartCoroutine(flash_the_muzzel());
							if(GameObject.FindGameObjectWithTag("interactive_sound") != null)GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_fire_sound");
							bullet_count++;
							// The bullet's target is the player's position at the moment of
							// firing, so it does not track later movement.
							temp_controller.target = player_transform.transform.position;
						}
						Invoke("true_bool",0.005f);
					}

				}else{
					// Until the Animator reaches the requested state, the soldier keeps facing the
					// player and looks the player up again.
					transform.LookAt(player_transform);
					gameObject.SendMessage("player_find");
				}
			}else{
				check_end_state ();
			}
		}
	}
	void true_bool(){
		// Once attack has been cleared by the switch to crouching, pending calls no longer
		// re-enable firing.
		if(!anim_controller.GetBool("attack"))return;
		wait = true;
	}
	IEnumerator flash_the_muzzel()
	{
		muzzle.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.01f);
		muzzle.gameObject.SetActive (false);
	}

	/// <summary>
	/// Starts a shooting cycle: it sets the Animator bools and arms the wait-for-state logic on the
	/// shooting state. It also faces the player.
	/// </summary>
	public void start_attack()
	{
		is_running = false;
		max_shooting_allowed = Random.Range (1, 3);
		max_shooting_allowed = 1;

		anim_controller.SetBool ("hide", true);
		anim_controller.SetBool ("attack",true);
		anim_controller.SetBool ("shoot",true);

		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states [0];
		transform.LookAt( player_transform.position);

		if (temp_int == 0){
			temp_int = 1;
		}else if(temp_int == 1)
		{
			temp_int =0;
		}
	}
	
	/// <summary>
	/// Runs once the Animator has left current_state_name. With max_shooting_allowed at 1, the
	/// first exit from shooting raises shoot_counter to 1 and repeats shooting. The second exit
	/// raises it to 2, resets it and switches to crouching. The end of crouching calls
	/// start_attack, so the cycle never stops by itself. The end of the hit state resumes running.
	/// </summary>
	public void check_end_state()
	{
		if (!anim_controller.GetCurrentAnimatorStateInfo (0).IsName (current_state_name)) {
			waiting_end_state = false;
			if (current_state_name == states [0]) {
				shoot_counter++;
				if (shoot_counter <= max_shooting_allowed) {
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [0];
				} else {
					shoot_counter = 0;
					anim_controller.SetBool ("shoot", false);
					wait = false;
					anim_controller.SetBool ("attack", false);
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [1];
				}
			}else if (current_state_name == states [1]) {
				start_attack ();
			}else if (current_state_name == states [2]) {
				agent.Resume ();
				is_running = true;
				anim_controller.SetBool ("being_hit",false);
			}
		}
	}
	
	public void move_to_next_pos () {
		is_running = true;
		anim_controller.SetBool ("running", true);
		anim_controller.SetFloat ("rand_running", 0);
	}

	public void request_for_next_attacking_pos()
	{
		Transform temp_pos =  attacking_pos_class.array_class_of_trans [my_spawn_id_is].trasn [0];
		next_pos_is(temp_pos,1);
	}


	public void next_pos_is(Transform target_transform_is,int next_pos_number)
	{
		target_transform = target_transform_is;
		move_to_next_pos ();
	}

	/// <summary>
	/// A hit while running stops the agent and waits for the hit state; check_end_state later
	/// resumes running. Otherwise being_hit is only pulsed for 0.2 s.
	/// </summary>
	public void play_hit_2()
	{
		if (is_running) {
			agent.Stop();
			is_running = false;
			anim_controller.SetBool ("being_hit", true);
			waiting_end_state =true;
			wait_for_anim_start = true;
			current_state_name = states[2];
		} else {
			anim_controller.SetBool ("being_hit", true);
			Invoke ("make_hit_false", 0.2f);
		}
	}

	public void make_hit_false()
	{
		anim_controller.SetBool ("being_hit", false);
	}

	/// <summary>
	/// Linear search that returns the first clip with a matching name. It returns null for a null
	/// animator, and it logs an error and returns null when no clip matches.
	/// </summary>
	internal static AnimationClip GetAnimationClipFromAnimatorByName(Animator animator, string name)
	{
		if (animator == null)
			return null;

		for (int i = 0; i < animator.runtimeAnimatorController.animationClips.Length; ++i)
		{
			if (animator.runtimeAnimatorController.animationClips[i].name == name)
			{
				return animator.runtimeAnimatorController.animationClips[i];
			}
		}
		Debug.LogError("Animation clip: " + name + " not found");
		return null;
	}
	/// <summary>
	/// Clearing is_running also stops the MoveTowards stepping in Update, not just the agent.
	/// </summary>
	public void stop_movement()
	{
		agent.velocity = Vector3.zero;
		agent.Stop ();
		is_running = false;
	}

	public void start_movement()
	{
		agent.Resume ();
	}

	public void release_position()
	{
	}

	public void my_spawn_id(int id)
	{
		my_spawn_id_is = id;
	}

	/// <summary>
	/// Sets player_is_near to true, which makes the soldier fire; make_shoot_false puts it into idle.
	/// </summary>
	public void make_shoot_true()
	{
		player_is_near = true;
	}
	public void make_shoot_false()
	{
		player_is_near = false;
	}

	/// <summary>
	/// Finds the player again, which may have changed between third and first person.
	/// </summary>
	public void player_find()
	{
		GameObject player = GameObject.FindGameObjectWithTag ("first_person");
		// no_player stays true while no first-person object exists; the shooting loop then calls
		// this again after each shooting pass.
		no_player = player == null;
		if (player != null) {
			player_transform = player.transform;
		}
	}
}
