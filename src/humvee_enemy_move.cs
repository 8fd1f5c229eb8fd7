/*
 * Drives a vehicle toward a target once Go_to_pos is called. Within 0.5 units it enables
 * enemy_attacking_1 and disables this mover.
 */
using UnityEngine;


public class humvee_enemy_move : MonoBehaviour {

	public Transform target;
	bool is_moving;
	public float steps=2f;
	float stoping_distance =0.5f;

	void Start () {
	
	}
	

	void Update () {
		if (is_moving) {

						// steps is the speed in units per second.
						transform.position = Vector3.MoveTowards (transform.position, target.position, steps*Time.deltaTime);
						transform.LookAt (target.position);
						if (Vector3.Distance (transform.position, target.position) <= stoping_distance) {
								gameObject.GetComponent<enemy_attacking_1> ().enabled = true;
								enabled = false;
						}

		}

	}

	public void Go_to_pos(Transform pos)
	{
		target = pos;
		is_moving = true;

	}
}
