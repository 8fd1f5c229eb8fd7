/*
 * Tracks level progress through static counters and decides when the level ends. Once
 * waves_completed is set, Update polls every sixth frame. When no objects tagged enemy_soldier or
 * Enemy remain, it records a win and schedules call_for_win_animation, which in turn schedules
 * call_game_end two seconds later. player_dead and game_lost_called clear is_game_status and call
 * call_game_end at once. call_game_end sets the shared game_data.is_game_end flag, plays a success
 * or failure sound chosen by is_game_status, and 0.4 seconds later sends game_is_ended to this
 * object.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Awake uses level_no as an index into the spawner's per-level arrays, so it must be within
	/// their length when the scene loads; Start does not reset it.
	/// </summary>
	public static int level_no = 0  ;

	public static int humvee_destroyed  ;

	public static int heli_destroyed   ;


	public static int soldier_killed   ;

	public static bool waves_completed  ;


	int counter  =0 ;


	bool is_game_end   =false  ;


	int max_humvee   ;
	
	int max_heli   ;

	bool game_end_called   =false    ;

	bool env  ;

	[HideInInspector]
	public bool is_game_status   =false ;




	bool once_win   =false   ;




	/// <summary>
	/// Reads this level's vehicle counts from the object tagged enemy_spawner, which must already
	/// be in the scene when this Awake runs.
	/// </summary>
	void Awake () {


		enemy_spawner script= GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>()   ;


		max_humvee = script.number_of_humvees[level_no]  ;

		max_heli = script.number_of_helis[level_no]  ;



	}	
	
	public bool enemy_killed   =false  ;


	/// <summary>
	/// These counters are static and outlive the scene, so they are zeroed each time a level
	/// starts.
	/// </summary>
	void Start () {






		humvee_destroyed  =0  ;
		
		heli_destroyed  =0  ;
		
		soldier_killed  =0  ;

		waves_completed = false   ;


		is_game_end = false  ;


	}


	void Update () {



		if(is_game_end  )
			return  ;



		if(!waves_completed || is_game_end   )
			return   ;


		// The scene-wide tag searches below run only on every sixth frame.
		counter++ ;


		if(counter >=6 )
		{ 


			counter =0   ;


			GameObject[] soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier") ;


			GameObject[]  enemies = GameObject.FindGameObjectsWithTag("Enemy")  ;



			// Both tag searches must come back empty; the early return above already covers
			// waves_completed being false.
			if(soldiers.Length <= 0 && waves_completed && enemies.Length <=0   )
			{

				is_game_end = true  ;



				is_game_status  = true   ;

				enemy_killed = true   ;



					// once_win keeps the delayed win sequence from being scheduled more than once.
					if(!once_win  )
					{

						Invoke("call_for_win_animation",1.2f)  ;
						once_win= true   ;

					}


			}
			else
			{

				
				enemy_killed = false   ;

				
				
			}


		}






	}




	public void call_for_win_animation()
	{

		GameObject.FindGameObjectWithTag("breath").SendMessage("this_is_level_com")  ;



		GameObject.FindGameObjectWithTag("breath").SendMessage("switch_to_3rd_person")  ;

		Invoke("call_game_end",2.0f)  ;

	}

	public void call_game_end()
	{

		// Only the first call does anything, whether it comes from a win, the player's death or a
		// loss; is_game_ended reports whether that first call has happened.
		if(!game_end_called  )
		{


			game_end_called =true  ;

			// The soldiers stop at the game's end.
			game_data.is_game_end = true  ;

			Invoke("send_msg_for_game_end",0.4f)  ;

			if(is_game_status  )
			{
			
				if(GameObject.FindGameObjectWithTag("interactive_sound") != null   )
				{
			
					GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_mission_accomplished")  ;
			
			
					}

			}
			else
			{

				if(GameObject.FindGameObjectWithTag("interactive_sound") != null   )
				{
					
					GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_generic_mission_fail")  ;
					
					
				}


			}

		
		}

	}


	public void send_msg_for_game_end()
	{

	
		this.gameObject.SendMessage("game_is_ended",is_game_status)  ;


	}

	public void player_dead()
	{


		is_game_status = false   ;

		call_game_end()   ;

	}



	public bool is_game_ended()
	{
		return game_end_called   ;


	}






	public void game_lost_called()
	{


		
		is_game_status = false  ;
		
		call_game_end()   ;


	}

			
}
