/*
 * Hands out firing positions to enemies and locks each chosen slot, so two enemies are not sent to
 * the same point.
 */
using UnityEngine;

public class dest_positions : MonoBehaviour {

	public class_of_trans[] array_class_of_trans   ;

		
	
	public Transform[] dest_pos   ;

	
	private bool[] pos_free_lock_fired   ;




	int counter_fired  ;


	// Use this for initialization
	void Start () {
	

		pos_free_lock_fired = new bool[dest_pos.Length]   ;


	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

		

	/// <summary>
	/// Draws random indices until an unlocked one turns up. The caller's previous slot (recieve, -1
	/// if none) is unlocked only after the draw, so the enemy is never given its old point back.
	/// </summary>
	public void get_random_position_for_firing(enemy_movement1 movement_script, int recieve)
	{
		
		
		
		counter_fired = Random.Range(0,  dest_pos.Length)  ;
		
		
		while( pos_free_lock_fired[counter_fired] )
		{
			
			
			counter_fired = Random.Range(0,  dest_pos.Length)  ;
			
			
		}
		
		
		if(recieve != -1)
		{
			
			pos_free_lock_fired[recieve] = false   ;
			
		}
		
		
		pos_free_lock_fired[counter_fired]	= true  ;
		
		
		movement_script.set_next_firing_pos_for_firing(dest_pos[counter_fired],counter_fired) 	 ;	
		
		

		
	}
	
	
}
