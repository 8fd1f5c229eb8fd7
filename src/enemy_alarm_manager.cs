/*
 * Keeps static counts of alarmed enemies and enemy shots. check_for_sound plays a random voice
 * line whenever the shot count is a multiple of ten times the alarmed count.
 */
using UnityEngine;

public class enemy_alarm_manager : MonoBehaviour {

	public static int enemy_alarmed =0  ;

	public static int  bullets_count_enemy   ;

	// Use this for initialization
	void Start () {

		enemy_alarmed = 0  ;

		bullets_count_enemy = 0  ;

	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void check_for_sound()
	{


	
		if(enemy_alarmed == 0  )
			return ;


		// With 3 alarmed enemies a line plays at 0, 30, 60 shots, and so on; the zero check above
		// keeps the modulus from being zero.
		int result = bullets_count_enemy % (enemy_alarmed*10) ;


		if(result == 0  )
		{

			// The integer overload of Random.Range excludes its upper bound, so temp is 1 to 4.
			int temp= Random.Range(1,5)  ;

			if(GameObject.FindGameObjectWithTag("interactive_sound") != null   )
			{
				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_mans_left",temp)  ;
			}


		}

	}
}
