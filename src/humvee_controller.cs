/*
 * Runs one vehicle along a path animated by CameraPathAnimator. Update polls path progress every
 * fifth frame. At 90% the vehicle stops; if it has a weapon it pauses the path and opens the
 * doors, and a second later call_enemies asks the spawner for enemies, resumes the path, starts
 * the weapon and closes the doors. Damage counts only after the vehicle has stopped, and a kill
 * spawns the wreck prefab, increments GameManager.humvee_destroyed and destroys the vehicle.
 * set_humvee_path must be called before the first Update.
 */
using UnityEngine;

public class humvee_controller : MonoBehaviour {



	class_of_trans start_pos_script   ;


	class_of_trans end_pos_script    ;

	int max_start_pos   ;

	int max_end_pos   ;

	bool is_moving   =false ;

	Vector3 target_point   ;

	int counter   =0 ;

	float stopping_distance   ;

	bool is_destroyed   =false ;


	public GameObject weapon   ;


	public GameObject destroyed_car   ;


	public GameObject air_strike_explosion  ;



	bool go_and_destroy  ;

	int total_health =1000    ;

	int  my_pos_id   =-1 ;

	GameObject path  ;

	public Animator[] doors  ;

	void Start () {


		for(int i =0 ; i< doors.Length  ; i++ )
		{

			doors[i].GetComponent<Animator>()  ;



		}



		is_destroyed = false   ;


		start_pos_script= GameObject.FindGameObjectWithTag("humvee_spawn_pos").GetComponent<class_of_trans>()    ;

		end_pos_script   = GameObject.FindGameObjectWithTag("humvee_end_pos").GetComponent<class_of_trans>()     ;



		max_start_pos = start_pos_script.trasn.Length   ;

		max_end_pos = end_pos_script.trasn.Length   ;



		int temp_position  ;


		// A spawn id from set_spawn_id picks the matching end point when it is in range; -1 or an
		// id past the list falls back to a random end point.
		if(my_pos_id == -1 || my_pos_id >= max_end_pos  )
		{


			temp_position = Random.Range(0,max_end_pos)  ;



		}
		else
		{
			temp_position = my_pos_id  ;
			
		}




		target_point =end_pos_script.trasn[temp_position].position ;


		is_moving = true  ;



		stopping_distance = Random.Range(5,15)   ;


		// Levels 0 to 2 give 500 health, later levels 1000.
		if(GameManager.level_no <=2   )
		{

			total_health =500  ;

		}
		else
		{

			total_health =1000   ;

		}


	}


	void Update () {

		if(is_moving  )
		{


			counter++  ;
			if(counter >=5 )
			{

				counter = 0   ;

				// percentage is path progress from 0 to 1, so 0.9 stops the vehicle short of the
				// path's end.
				if(path.GetComponent<CameraPathAnimator>().percentage >=0.9f )
				{

					is_moving  = false  ;

					if(weapon   != null  )
					{
						path.GetComponent<CameraPathAnimator>().Pause()   ;


						Invoke("call_enemies",1f)  ;


						this.gameObject.BroadcastMessage("stop_rotation")   ;

						for(int i=0 ; i< doors.Length  ; i++  )
						{

							doors[i].SetBool("open",true)   ;

						}

					}





				}


			}


		}
		else
		{


			// Once stopped, the path object is turned off when the vehicle has driven on to the
			// path's end, or at once for a vehicle without a weapon, which only stops.
			if(path.GetComponent<CameraPathAnimator>().percentage >=1f || weapon == null )
			{

				path.SetActive(false)   ;

			}



		}


	}




	void call_enemies()
	{

		GameObject.FindGameObjectWithTag("enemy_spawner").SendMessage("make_enemies",this.gameObject)  ;

		path.GetComponent<CameraPathAnimator>().Play()   ;


		weapon.SendMessage("start_firing")  ;

		for(int i=0 ; i< doors.Length  ; i++  )
		{
			
			doors[i].SetBool("open",false)   ;
			
		}


	}


	/// <summary>
	/// Destroys the vehicle at once whatever its health; is_destroyed ensures the kill is counted
	/// only once across explode and damage_is.
	/// </summary>
	public void explode()
	{

		if(!is_destroyed  )
		{


			is_destroyed = true   ;
			GameManager.humvee_destroyed++ ;




			if(destroyed_car != null  )
			{

				GameObject clone= Instantiate(destroyed_car,transform.position,Quaternion.identity);

				clone.transform.localEulerAngles = this.transform.localEulerAngles  ;


				Destroy(this.gameObject)  ;



			}
			else
			{


				Destroy(this.gameObject)  ;


			}





		}


	}



	public void damage_is(int damage_amount )
	{
		
		if(is_destroyed    )
			return ;


		// A moving vehicle ignores damage; is_moving is cleared when the 90% mark is reached.
		if(is_moving )
		{
			return ;
		}
		

		total_health-=damage_amount ;
		// The test is strictly below zero: on levels 0 to 2, exactly 500 damage leaves 0 and the
		// vehicle survives until the next hit.
		if(total_health  <0 && !is_destroyed  )
		{
			is_destroyed = true  ;

			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound")  ;


			GameManager.humvee_destroyed++ ;



			if(destroyed_car != null  )
			{

				GameObject clone= Instantiate(destroyed_car,transform.position,Quaternion.identity);

				clone.transform.localEulerAngles = this.transform.localEulerAngles  ;


				if(air_strike_explosion != null )
				{


					Instantiate(air_strike_explosion,transform.position,Quaternion.identity)  ;



				}

				Destroy(this.gameObject)  ;



			}
			else
			{

				if(air_strike_explosion != null )
				{


					Instantiate(air_strike_explosion,transform.position,Quaternion.identity)  ;


				}

				Destroy(this.gameObject)  ;


			}





		}
		
	}





	public void set_spawn_id (int id   )
	{
		
		my_pos_id = id    ;
		
	}


	public void set_humvee_path(GameObject humvee_path   )
	{
		path = humvee_path   ;
	}



}
