/*
 * Holds per-level placement data set in the editor, and on Start moves the object tagged Player to
 * player_start_pos's position and rotation. env_start_meta reads should_not_fog from this
 * component.
 */
using UnityEngine;

public class array_start_pos : MonoBehaviour {
	
	
	public Transform[] array_enemy_pos;
	

	
	public int[] level_elements;
	
	
	
		public Transform player_start_pos;
	

	public bool should_not_fog =false   ;



	public float total_time = 0.0f  ;


	public bool is_static=false   ;







	public Vector3  rot_x_limits= new Vector3(-360, 360,0)   ;


	public Vector3  rot_y_limits= new Vector3(-360, 360,0)   ;





	public Vector2  speed_of_bird= new Vector2(3.5f,5.0f)  ;



	public float speed_of_chasing = 4.0f  ;



	void Awake()
	{

}



	
	// Use this for initialization
	void Start () {
	

		// Both a Player-tagged object and an assigned player_start_pos are required here.
		GameObject player = GameObject.FindGameObjectWithTag("Player")  ;
		player.transform.position = player_start_pos.position  ;
		player.transform.rotation = player_start_pos.rotation  ;

	}




}
