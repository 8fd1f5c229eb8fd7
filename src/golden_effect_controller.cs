/*
 * Runs the slow-motion golden bullet shot. Awake freezes enemy navigation, halves time and hides
 * the zoom panel. Start caches the camera animation and derives the flight time. Nothing moves
 * until start_moving is called. Update then lerps the bullet from its start position to
 * final_target while easing timeScale down toward 0.1. On arrival with a target object set,
 * manipulate_final_effect deals the hit, restores normal time, hands the camera back and destroys
 * the bullet.
 */
using UnityEngine;


public class golden_effect_controller : MonoBehaviour {

	/// <summary>
	/// Static, so it can be read without a reference to this component.
	/// </summary>
	public static bool is_golden_bullet;


	public GameObject cam_object;

	float speed_of_bullet =200;
	float bullet_damage_value = 10;

	Vector3 final_target;

	GameObject final_gb;

	bool start_movement;
	GameObject zoom_panel;
	Animation cam_anim;
	float speed_lerper;
	Vector3 start_position ;
	float time_of_lerper=0.25f;



	void Awake()
	{
		stop_all_enemies ();
		Time.timeScale = 0.5f;
		is_golden_bullet = true;
		if (GameObject.FindGameObjectWithTag ("zoom_panel") != null) {
			zoom_panel = GameObject.FindGameObjectWithTag ("zoom_panel");
				zoom_panel.SetActive(false);
		}

	}
	void Start () {
	    
		speed_of_bullet = 10;

		if(GameObject.FindGameObjectWithTag ("interactive_sound") != null)
		{
			GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_golden_shot");
		}

		cam_anim = cam_object.GetComponent<Animation> ();
		 // Flight time is a fraction of the camera clip, e.g. a 2.9 s clip gives 0.2 s.
		 time_of_lerper = cam_anim ["cam_anim1"].length / 14.5f;

		cam_anim ["cam_anim1"].speed = 2.5f;

			        start_position = transform.position;
				

	}
	

	void Update () 
	{
	
		// Does nothing while the game is paused or until start_moving has been called.
		if (Time.timeScale <= 0 || !start_movement)
			return;

					// Time.deltaTime is scaled, so the flight stretches in real time as timeScale
					// drops.
					speed_lerper += Time.deltaTime / time_of_lerper;
					Time.timeScale = Mathf.MoveTowards (Time.timeScale, 0.1f, (0.5f * Time.deltaTime));
		
					// Lerp clamps its factor at 1, so the bullet stays at final_target once
					// speed_lerper passes 1.
					transform.position = Vector3.Lerp (start_position, final_target, speed_lerper);
					
					if (speed_lerper >= 1) {
			
							// With no target object, the bullet waits at final_target and is never
							// destroyed here.
							if (final_gb != null) {
									manipulate_final_effect ();
				
							}
					}

	}
	
	public void set_final_target(Vector3 target_to_set)
	{
		final_target = target_to_set;
		transform.LookAt(final_target);
	}
	/// <summary>
	/// A null argument is ignored, so any target set earlier is kept.
	/// </summary>
	public void set_final_gb(GameObject gb_to_set)
	{
		if (gb_to_set != null) {
				final_gb = gb_to_set;
		}
		
	}
	public void manipulate_final_effect()
	{
	       
		// Only these two tags take damage. A "body" hit is routed to the enemy_damage component in
		// its parents.
		if (final_gb.tag == "enemy_soldier" || final_gb.tag == "body") {

						bullet_damage_value= bullet_manager.Instance.bullet_damage_capacity;
		
						if (final_gb.tag == "body") {
								
				     		final_gb.GetComponentInParent<enemy_damage> ().SendMessage ("damage_is", 10000f);
		
						} else {

							
						final_gb.SendMessage ("damage_is", 10000f);
						}
				} 

				// Restores normal speed before the bullet destroys itself.
				Time.timeScale = 1f;
				gameObject.SendMessage ("play_hit_sound");
				stop_cam_nullparent ();
				if (zoom_panel != null) {
				zoom_panel.SetActive (true);
				}
					GameObject.FindGameObjectWithTag ("breath").SendMessage ("set_ingame_panel_on");
				                  Destroy (gameObject);


	}
	
	public void start_moving()
	{
		start_movement = true;

		gameObject.SendMessage ("fade_out");
		Time.timeScale = 0.5f;
		start_cam_animation ();

	}

	public void start_cam_animation()
	{
	Animation cam_anim = cam_object.GetComponent<Animation> ();
		cam_anim.CrossFade ("cam_anim1", 0.01f);

	}


	public void stop_cam_nullparent()
	{
		
		
		cam_object.transform.parent = null;
		Animation cam_anim = cam_object.GetComponent<Animation> ();
		cam_anim.Stop ();
		// Passes this bullet's GameObject along with the start_backing message.
		cam_object.SendMessage("start_backing", this.gameObject);
		
	}
	

	public void stop_all_enemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		if (enemies.Length > 0) {
						foreach (GameObject gb in enemies) {
								if (gb != null) {
										// DontRequireReceiver avoids errors from soldiers that
										// have no handler for this message.
										gb.SendMessage ("golden_shot_stop_navmesh_agent", SendMessageOptions.DontRequireReceiver);
				
								}
				
						}
				}
	}

}
