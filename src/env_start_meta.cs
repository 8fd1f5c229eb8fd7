/*
 * Sets the scene's skybox, ambient light and fog at Start from parallel arrays. The index is
 * picked at random or by GameManager.level_no, depending on start_effects_type. skyboxes and
 * ambient_color share that index, so ambient_color needs at least as many entries as skyboxes.
 * fog_settings re-rolls only the fog density.
 */
using UnityEngine;

public class env_start_meta : MonoBehaviour {

	public Material [] skyboxes  ;
	
	
	public Color [] ambient_color   ;


	public int [] public_seq_array   ;


	int [] seq_array   ;
	

	public int random_after_no  ;


	public enum fog_checker{
		
		use_fog =0,
		no_fog ,
		
		
		
	};


	public enum start_effects{
		
		random=0,
		random_after,
		public_seq,
		seq,
		
		
		
	};


	public start_effects start_effects_type = start_effects.random ;

	public fog_checker fog_value  = fog_checker.use_fog ;

	/// <summary>
	/// Fog density is drawn between these two values; should_not_fog on the env object pins it to
	/// the lower value.
	/// </summary>
	float fog_intial_value =0.002f ;

	float fog_final_value =0.003f   ;



	public Light dir_light   ;
	

	void Start () {


		// Drawn in every mode; the listed modes replace it only when the current level has an
		// entry.
		int ranno = Random.Range(0,skyboxes.Length) ;


		if(start_effects_type == start_effects.random  )
		{
			
			
			if(skyboxes[ranno] != null    )
			{
				RenderSettings.skybox = skyboxes[ranno]  ;
				
				
				
			}
			
			
			RenderSettings.ambientLight = ambient_color[ranno]  ;
			
			
			if(fog_value == fog_checker.use_fog  )
			{



				RenderSettings.fogColor = ambient_color[ranno]  ;


				RenderSettings.fogDensity =Random.Range(fog_intial_value, fog_final_value) ;



				if(GameObject.FindGameObjectWithTag("env") != null  )
				{

					bool should_not_fog = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().should_not_fog  ;


					if(should_not_fog  )
					{

						RenderSettings.fogDensity = fog_intial_value   ;

					}
				


				}






			}
		}
		else if(start_effects_type == start_effects.random_after )
		{

			// Levels up to random_after_no that fall inside the list use the listed index; later
			// levels keep the random draw. For example, with random_after_no 3, level 5 stays
			// random.
			if(GameManager.level_no <= random_after_no   && GameManager.level_no< public_seq_array.Length  )
			{
				ranno = public_seq_array[GameManager.level_no]  ;

			}
			
			if(skyboxes[ranno] != null    )
			{
				RenderSettings.skybox = skyboxes[ranno]  ;
				
				
				
			}
			
			
			RenderSettings.ambientLight = ambient_color[ranno]  ;

			// Only this mode tints the directional light.
			if(dir_light != null )
			{
				dir_light.color = ambient_color[ranno]  ;
			}
			



			if(fog_value == fog_checker.use_fog  )
			{
				


				
				RenderSettings.fogColor = ambient_color[ranno]  ;
							

				RenderSettings.fogDensity =Random.Range(fog_intial_value, fog_final_value) ;

				
								if(GameObject.FindGameObjectWithTag("env") != null  )
								{
				
									bool should_not_fog = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().should_not_fog  ;
				

									if(should_not_fog  )
									{
				
										RenderSettings.fogDensity = fog_intial_value   ;
				
									}
									
				
									
				
				
								}
				
				
				
				
				
				
				
			}







		}
		else if(start_effects_type == start_effects.public_seq )
		{

			// Uses the listed index unless the entry is -1 or the level lies past the list, in
			// which case the random draw stands; this mode skips the should_not_fog check.
			if(GameManager.level_no< public_seq_array.Length && public_seq_array[GameManager.level_no] != -1)
			{
				ranno = public_seq_array[GameManager.level_no]  ;

			}



			
			if(skyboxes[ranno] != null    )
			{
				RenderSettings.skybox = skyboxes[ranno]  ;
				
				
				
			}
			
			
			RenderSettings.ambientLight = ambient_color[ranno]  ;
			
			
			if(fog_value == fog_checker.use_fog  )
			{
				
				
				
				
				RenderSettings.fogColor = ambient_color[ranno]  ;
				
				
				RenderSettings.fogDensity =Random.Range(fog_intial_value, fog_final_value) ;
				
				
				
			}






		}



	}



	/// <summary>
	/// Draws from the same range as Start but does not check should_not_fog.
	/// </summary>
	public void fog_settings()
	{


		if(fog_value == fog_checker.use_fog  )
		{

			RenderSettings.fogDensity =Random.Range(fog_intial_value, fog_final_value) ;

		}

	}


}
