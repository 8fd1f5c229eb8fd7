/*
 * Handles health and destruction for a helicopter. damage_is subtracts each hit. On the first drop
 * below zero it destroys the wandering-points object, counts the kill in GameManager, passes the
 * final hit's damage to each enemy in enemy_in_tower, plays a blast sound and destroys the parent
 * object.
 */
using UnityEngine;

public class heli_controller_1  : MonoBehaviour
{
	public GameObject[] enemy_in_tower   = new GameObject [0] ;

	Transform player  ;

	bool flying  =false ;

	int counter  =0 ;


	public GameObject weapon  ;

	bool need_rotation   =false ;

	bool is_destroyed   =false ;


	public GameObject wandering_points_to_destroy   ;



	Transform temp_target  ;



	int enemy_count   ;

	void Start () {

		enemy_count = enemy_in_tower.Length   ;


		weapon.SendMessage("start_firing") ;


	}


	// Update is called once per frame
	void Update () {


	}


	public void explode()
	{

	}


	public int total_health =999  ;


	int  my_pos_id   =-1 ;


	public void damage_is(int damage_amount )
	{

		if( is_destroyed  )
			return ;


		total_health-=damage_amount ;
		// The test is strictly below zero: with 999 health, a total of exactly 999 damage leaves 0
		// and the helicopter survives.
		if(total_health  <0 && !is_destroyed  )
		{
			
			Destroy(wandering_points_to_destroy) ;
			is_destroyed = true  ;
			GameManager.heli_destroyed++ ;

			for(int i=0 ; i< enemy_in_tower.Length  ; i++  )
			{
				
				if(enemy_in_tower[i] != null )
				{
					enemy_in_tower[i].SendMessage("damage_is",damage_amount)  ;
				}
				
			}


			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("building_blast_sound")  ;

			// Untagging removes it from tag searches right away, because Destroy takes effect only
			// at the end of the frame.
			this.gameObject.tag = "Untagged"   ;


			if(this.gameObject.transform.parent != null   )
				Destroy(this.gameObject.transform.parent.gameObject)    ;



		}

	}








	public void my_spawn_id (int id   )
	{

		my_pos_id = id    ;

	}
	

}
