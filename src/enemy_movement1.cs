/*
 * Drives one enemy soldier through a wandering mode and a firing mode, using a NavMeshAgent and
 * Animator booleans. While wandering, set_next_firing_pos receives points from
 * position_distributor; at each point the soldier alternates between two look animations and then
 * requests the next point. start_firing switches to firing mode, after which
 * set_next_firing_pos_for_firing receives cover points from dest_positions. At a blocker the
 * soldier crouches; at a pillar it runs to a pillar spot; after fifteen counted firing cycles it
 * asks for new cover. Update checks distances every fifth frame and stops all work once
 * enemy_damage reports death.
 */
using UnityEngine;

public class enemy_movement1 : MonoBehaviour {


	public Animator  anim ;


	Transform player_look_pos ;

	position_distributor pos_dest   ;

	dest_positions dest_positions_script  ;


	enemy_damage en_dam   ;


	Vector3 target_point_wand ;

	Vector3 target_point_firing ;

	private   UnityEngine.AI.NavMeshAgent navmesh  ;

	/// <summary>
	/// Set by start_firing, this makes move_next_target ignore wandering points that arrive later.
	/// </summary>
	bool stop_next_pos  =false  ;

	private int counter =0 ;

	private int counter_firing_mode =0 ;


	private int counter_pillar =0 ;


	bool seeing_around =false ;


	bool is_soldier_dead =false ;

	bool crouching   =false   ;

	int fifteen_times  =0  ;



	/// <summary>
	/// Index of the slot this soldier holds in each distributor, -1 until one is given. It is
	/// passed back with each request so the old slot can be released.
	/// </summary>
	private int recieve_pos_wand  =-1 ;


	private int recieve_pos_firing  =-1 ;


	private bool firing_mode_activated  = false   ;

	/// <summary>
	/// Stays true only until the first start_firing call, so the first cover point is requested
	/// once; later points come from the fifteen-cycle blocks.
	/// </summary>
	bool is_firing_mode_already_on  =true ;


	bool firsttime_look_towards_player_bool  = true  ;

	/// <summary>
	/// Either 0 or 1, choosing which look animation plays at the next wander point; it flips each
	/// time a look finishes.
	/// </summary>
	int altering_look_here_there  =0  ;


	Transform target_transform  ;

	Transform target_transform_for_firing  ;



	bool pillar_bool =false  ;

	target_properties target_pro_script   ;


	int fifteen_times_pillar  =0  ;


	bool one_time   =false ;


	private bool pillar_check   =false  ;


	Transform rec_pos_pillar  ;





	// Use this for initialization
	void Start () {

		anim = GetComponentInChildren<Animator>()  ;
		
		navmesh = GetComponent<UnityEngine.AI.NavMeshAgent>()  ;
		
		en_dam = this.gameObject.GetComponent<enemy_damage>()   ;
		
		pos_dest =GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>()   ;
		
		player_look_pos= GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>() ;
		
		
		get_destination_position_script()   ;


		// The first wandering request passes -1 because no slot is held yet.
		pos_dest.get_random_position(this,recieve_pos_wand)   ;



	}


	void Update () {


		// Death is handled once: stop_nav_mesh removes the agent and disables this script, and the
		// return below skips everything else.
		if(en_dam.is_dead && !is_soldier_dead   )
		{



			is_soldier_dead = true  ;

			stop_nav_mesh()   ;



		}




		if(is_soldier_dead )
			return ;


			

		counter++ ;



		if(counter >=5   )
		{


			counter = 0   ;



				float dist = Vector3.Distance(transform.position,target_point_wand) ;

				// On arrival within 1 unit, the agent stops and the look animation is requested.
				// seeing_around turns true only once the Animator has actually entered the tagged
				// state, which the next block then waits to leave.
				if(dist <=1.0f && !seeing_around && !firing_mode_activated   )
				{


					navmesh.ResetPath()   ;
					navmesh.Stop()   ;


					if(altering_look_here_there ==0   )
					{
						
						anim.SetBool("look_here_there",true)   ;
						

					}
					else if(altering_look_here_there==1 )
					{
						
						anim.SetBool("idle_look",true)   ;
						
						
					}



					if(altering_look_here_there ==0   )
					{

						if(anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag"))
						{
							seeing_around = true   ;
						}


					}
					else if(altering_look_here_there == 1  )
					{

						if(anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag"))
						{
							seeing_around = true   ;
						}


					}
	


				}



			
			
		}






		// When the look state ends, the flag is cleared, the alternation flips (0 to 1 or 1 to 0)
		// and a new wandering point is requested using the slot currently held.
		if(altering_look_here_there ==0  )
		{
			if(seeing_around)
			{
				
				if( !anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag")   )
				{
					seeing_around = false   ;
					
					anim.SetBool("look_here_there",false)   ;

					altering_look_here_there = 1   ;
					
					pos_dest.get_random_position(this,recieve_pos_wand)   ;
					
					
				}
				
				
			}	


		}
		else if(altering_look_here_there == 1 )
		{
			
			if(seeing_around)
			{
				
				if( !anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag")   )
				{
					seeing_around = false   ;
					
					anim.SetBool("idle_look",false)   ;
					
					altering_look_here_there =0   ;



					pos_dest.get_random_position(this,recieve_pos_wand)   ;
					
					
				}
				
				
			}	
			
			
		}












		counter_firing_mode++ ;



		if(counter_firing_mode >=5   )
		{


			counter_firing_mode = 0   ;





			float dist = Vector3.Distance(transform.position,target_point_firing) ;

			// crouching turns true once the stand-firing state is reached at this cover point,
			// which blocks this arrival branch until move_firing_positions clears it for the next
			// point.
			if(dist <=1.0f && !crouching   )
			{

				
				navmesh.ResetPath()   ;
				navmesh.Stop()   ;

				anim.SetBool("after_fire_simple_run",false)  ;

				


				anim.SetBool("scared_run",false)  ;




				// Every firing destination needs a target_properties component. A blocker leads to
				// the crouch-and-fire animation, a pillar to the idle pillar pose.
				if(target_transform_for_firing.gameObject.GetComponent<target_properties>().is_blocker  )
				{

					anim.SetBool("crouch",true)  	;


					
					anim.SetBool("one_frame",true)  ;	

					anim.SetBool("after_fire_simple_run",false)  ;


				}


				if(target_transform_for_firing.gameObject.GetComponent<target_properties>().is_pillar  )
				{
					target_pro_script = target_transform_for_firing.gameObject.GetComponent<target_properties>()   ;


					anim.SetBool("crouch",false)   ;


					anim.SetBool("idle_pillar",true)  ;
					
					
					navmesh.ResetPath()   ;
					navmesh.Stop()   ;


					// pillar_bool is set only after the Animator reports the idle_for_pillar
					// state, so the run below waits for that pose.
					if(anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_for_pillar")  )
					{

						pillar_bool = true  ;




					}


				}




				if(anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
				{


					crouching = true   ;



				}





				
			}		
			
			
		}










		// one_time makes the run to a pillar spot happen only once for this soldier.
		if(pillar_bool && !one_time  )
		{

			 rec_pos_pillar	= target_pro_script.get_pillar_new_destination()   ;

			navmesh.ResetPath()   ;


			navmesh.SetDestination(rec_pos_pillar.position)  ;
			
			navmesh.Resume()  ;


			anim.SetBool("idle_pillar",false)  ;
			anim.SetBool("after_pillar_run",true)  ;



			one_time = true  ;


		}



		counter_pillar++  ;



		// Within 2 units of the pillar spot, the soldier faces the player and starts pillar
		// firing; pillar_check records each entry into firing_stand_tag.
		if(counter_pillar >=5 && pillar_bool  )
		{

			counter_pillar = 0   ;



			float dist_pillar = Vector3.Distance(transform.position,rec_pos_pillar.position) ;

			if(dist_pillar<2.0f && pillar_bool    ) 
			{




				gameObject.transform.LookAt(player_look_pos)   ;


				navmesh.ResetPath()   ;
				navmesh.Stop()   ;

				
				anim.SetBool("after_pillar_run",false)  ;


				anim.SetBool("start_fire_for_pillar",true)  ;

				anim.SetBool("one_frame",true)  ;


			
			}




			if(anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
			{
				
				
				pillar_check= true   ;
				
				
				
			}


		}
		








		// Each exit from firing_stand_tag counts as one firing cycle. Resetting pillar_check means
		// the state must be entered again before the next cycle is counted.
		if(pillar_bool && pillar_check   )
		{
			
			if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
			{
				
				
				print("print for fire, for pillar")  ;

				

				if(firsttime_look_towards_player_bool   )
				{
					
					gameObject.transform.LookAt(player_look_pos)   ;
					
					firsttime_look_towards_player_bool = false  ;
					
				}
				
				
				fifteen_times_pillar++ ;
				
				pillar_check = false   ;

				anim.SetBool("crouch",false)   ;
				
				
				
			}	
			
		}



		// After 15 cycles the soldier leaves the pillar at speed 4 and asks dest_positions for a
		// new cover point, releasing the slot it held.
		if(fifteen_times_pillar ==15  )
		{


			anim.SetBool("one_frame",false)  ;


			fifteen_times_pillar = 0 ;



			
			anim.SetBool("start_fire_for_pillar",false)  ;


			anim.SetBool("after_fire_simple_run",true)  ;


			navmesh.speed = 4   ;

			pillar_bool = false  ;


			dest_positions_script.get_random_position_for_firing(this,recieve_pos_firing)   ;


		}




		// Counts firing cycles at blocker cover, in the same way as the pillar loop but driven by
		// crouching.
		if(crouching  )
		{
			
			
			if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
			{
				
				
				if(firsttime_look_towards_player_bool   )
				{
					
					gameObject.transform.LookAt(player_look_pos)   ;
					
					firsttime_look_towards_player_bool = false  ;
					
				}


				print("print for fire, for blocker")  ;


				fifteen_times++ ;
				
				crouching = false   ;

				anim.SetBool("crouch",false)   ;
				
				
				
			}		
			
			
		}



		if(fifteen_times ==15  )
		{

			anim.SetBool("one_frame",false)  ;



			fifteen_times = 0 ;
			
			anim.SetBool("start_fire_for_pillar",false)  ;

			anim.SetBool("after_fire_simple_run",true)  ;


			navmesh.speed = 4   ;

		crouching = false  ;
			
			
			anim.SetBool("after_fire_simple_run",true)  ;


			dest_positions_script.get_random_position_for_firing(this,recieve_pos_firing)   ;


		}










		}

	





	/// <summary>
	/// Does nothing once firing mode has set stop_next_pos; target_point_wand is the point Update
	/// measures arrival against.
	/// </summary>
	void move_next_target()
	{



		if(!stop_next_pos  )	
		{
			navmesh.SetDestination(target_transform.position) ;

		navmesh.Resume()  ;
			
			target_point_wand = target_transform.position ;
			
			
		}


	}



	/// <summary>
	/// Runs through Invoke 0.1 seconds after a cover point is assigned. Clearing crouching lets the
	/// arrival check run again at the new point.
	/// </summary>
	void move_firing_positions()
	{
		
		
		if(firing_mode_activated  )
		{
			anim.SetBool ("scared_run",true )   ;
		}

		anim.SetBool("crouch",false)   ;


			navmesh.SetDestination(target_transform_for_firing.position)  ;

			crouching = false   ;


			navmesh.Resume()  ;
		
		
			target_point_firing = target_transform_for_firing.position  ;
		
		


	}

		


	/// <summary>
	/// Only an agent with a path, or a dead soldier's, is stopped. On death the agent component is
	/// removed and this script disabled, so it should not be used afterwards.
	/// </summary>
	public void stop_nav_mesh()
	{


		if(navmesh != null && (navmesh.hasPath || en_dam.is_dead) )
		{


			navmesh.Stop()   ;
			navmesh.ResetPath() ;



			if(en_dam.is_dead   )
			{

				navmesh.enabled = false   ;

				Destroy(navmesh)  ;


				this.enabled = false   ;

			}




		}

	}



	public void start_firing()
	{

		anim.SetBool("after_fire_simple_run",false)  ;


		anim.SetBool("look_here_there",false)  ;
		anim.SetBool("idle_look",false)  ;


		
			anim.SetBool("scared_run",true)  ;
		

		// The next counted firing cycle will turn the soldier toward the player once.
		firsttime_look_towards_player_bool = true  ;

		firing_mode_activated = true  ;



		stop_next_pos = true ;




		if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("hit_tag"))
		{

			anim.SetBool ("scared_run",true )   ;

		}






		// Only the first call looks up dest_positions and requests a cover point; later calls only
		// refresh the animation flags.
		if(is_firing_mode_already_on   )
		{
			

			get_destination_position_script()   ;


			is_firing_mode_already_on = false 	 ;


			firsttime_look_towards_player_bool= true   ;
			

			dest_positions_script.get_random_position_for_firing(this,recieve_pos_firing)   ;
			
			
			
		}




	}



	/// <summary>
	/// Wandering points are applied only while firing mode is off.
	/// </summary>
	public void set_next_firing_pos(Transform next_position  , int next_point_index )
	{
		


		
		if(!firing_mode_activated  )
		{
	
			
			target_transform = next_position   	 ;
		


			recieve_pos_wand =next_point_index   ;
	
	
	
			move_next_target() 	 ;

	
		}
		



	}





	public void set_next_firing_pos_for_firing(Transform next_position  , int next_point_index )
	{
	
			
			target_transform_for_firing = next_position   	 ;
		


		recieve_pos_firing = next_point_index   ;
		
			Invoke("move_firing_positions",0.1f)	;


	}





	public void get_destination_position_script()   


	{
		
		// Looked up on first use and cached; the object tagged dest_pos must exist by the first
		// firing request.
		if(dest_positions_script == null 	)
		{
			
			dest_positions_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>()   ;
			
		}
		
		
		}


	public void golden_shot_stop_navmesh_agent()
	{


	
			navmesh.ResetPath()   ;
			navmesh.Stop()   ;



	}




}
