/*
 * Starts a golden shot: detaches the barrel and muzzle so they stay where they are, turns the
 * in-game panel off, and calls reached_at_point at once. That call shows the muzzle flash,
 * schedules the barrel and muzzle for destruction, and asks this object to start moving and play
 * its moving sound.
 */
using UnityEngine;

public class golden_bullet_starter : MonoBehaviour {

	public GameObject barrel_obj;
	
	public Transform start;
	public Transform end;

	public GameObject muzzle;

	bool reached;
	float speed=20;

	void OnEnable()
	{
		gameObject.SendMessage ("play_fire_sound");
	}

	void Start () 
	{
		// Detaching makes the barrel and muzzle independent of this object's transform before
		// their delayed Destroy calls.
		barrel_obj.transform.parent =null;
		muzzle.transform.parent = null;

		reached = true;
		GameObject.FindGameObjectWithTag ("breath").SendMessage ("set_ingame_panel_off");
		reached_at_point();
	}
	

	void Update () {




		// While reached is true, Update does nothing, so the MoveTowards step runs only while
		// reached is false.
		if (reached) {
			return;
						} else {
						
								transform.position = Vector3.MoveTowards (transform.position, end.position, (speed * Time.deltaTime)); 


		
				}

		 

		if (transform.position == end.position)
		{
		reached_at_point();
		}
	


	


	}
	

			public void reached_at_point()
			{
				reached = true;
				muzzle.SetActive (true);
				Destroy (muzzle.gameObject, 1f);
		
				gameObject.SendMessage ("start_moving");
		
		
				Destroy (barrel_obj.gameObject, 0.5f);
				gameObject.SendMessage ("play_moving_sound");
	

			}
}
