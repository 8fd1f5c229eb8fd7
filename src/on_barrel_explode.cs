/*
 * Explodes a barrel or a building. Explosion prefabs are spawned, and one frame later
 * check_and_strike messages each enemy_soldier near the blast, plays a sound, switches the music
 * and destroys this object. For a building, explode_barrel takes 100 health per call;
 * explode_barrel_rocket, and any call on a barrel, explodes at once.
 */
using UnityEngine;
using System.Collections;

public class on_barrel_explode : MonoBehaviour {

	public bool is_building   =false  ;

	/// <summary>
	/// Each entry is instantiated at the blast; the list defaults to two slots.
	/// </summary>
	public GameObject[] destroy_prefab   = new GameObject [2] ;

	float max_explode_distance = 6.0f  ;

	float min_explode_distance = 6.0f ;


	float health = 1500.0f     ;
	// Use this for initialization
	void Start () {
	
	}
	

	public void explode_barrel()
	{


		// With 1500 health at 100 per call, a building falls on the fifteenth call; barrels ignore
		// health.
		health-=100.0f  ;

		if(is_building  && health <=0 )
		{

			foreach (var go in destroy_prefab )
			{

				Instantiate(go ,this.transform.position,this.transform.rotation);


			}

			// One strike coroutine starts, however many prefabs are in the list.
			StartCoroutine(check_and_strike() )  ;




		}
		else if(!is_building  )
		{



			foreach (var go in destroy_prefab )
			{
				
				// Barrel effects are rotated -90 degrees on x instead of following the barrel's
				// rotation.
				Instantiate(go ,this.transform.position,Quaternion.Euler(-90.0f , 0.0f, 0.0f));
				


			}

			StartCoroutine(check_and_strike() )  ;

		}

	

	}




	public void explode_barrel_rocket()
	{
		
		if(is_building  )
		{
			
			foreach (var go in destroy_prefab )
			{
				
				Instantiate(go ,this.transform.position,this.transform.rotation);
				
				
			}

			StartCoroutine(check_and_strike() )  ;
			
			
			
			
		}
		else if(!is_building  )
		{
			
			
			
			foreach (var go in destroy_prefab )
			{
				
				Instantiate(go ,this.transform.position,Quaternion.Euler(-90.0f , 0.0f, 0.0f));
				
				
				
			}

			StartCoroutine(check_and_strike() )  ;
			
		}
		
		
		
	}
	

	IEnumerator  check_and_strike	()
	{
		yield return null  ;


		GameObject[] objs = GameObject.FindGameObjectsWithTag("enemy_soldier") ;

		foreach(var go in objs )
		{
			if(go != null  )
			{

				float distance = Vector3.Distance(go.transform.position  , transform.position)  ;
				

				// Soldiers closer than min_explode_distance get a death message that matches the
				// blast type.
				if(distance <min_explode_distance && go != null )
				{


					if(is_building )
					{
						go.SendMessage("die_with_building" ) ;

					}
					else
					{
						go.SendMessage("die_with_barrel_explosion" ) ;
					}


				}
				else if(distance <max_explode_distance  && go != null)
				{


					go.SendMessage("damage_is",50.0f ) ;



				}


		
					// Every soldier found, near or far, is told to start shooting.
					go.SendMessage("start_shooting")  ;


			}



		}



		if(GameObject.FindGameObjectWithTag("interactive_sound") != null   )
		{

			if(is_building  )
			{

				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("building_blast_sound")  ;

			}
			else
			{

				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound")  ;


			}
		}
		
		if(GameObject.FindGameObjectWithTag("ingame_music") != null )
		{
			
			GameObject.FindGameObjectWithTag("ingame_music").SendMessage("change_music",2)  ;
			
			
		}

		
		// Destroying this object also ends the coroutine, so this must be the last step.
		Destroy(this.gameObject)  ;



	}


}
