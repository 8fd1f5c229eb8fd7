/*
 * start_the_effect turns the player toward the given enemy, disables mouse look, slows time to 0.2
 * and shows the fade object. A coroutine then waits until the fade's incrementStep reaches 1,
 * starts the enemy's kill and hides the player's gun.
 */
using UnityEngine;
using System.Collections;

public class enemy_effect_controller : MonoBehaviour {
	
	public GameObject fade_in_object;
	GameObject player_obj;
	MouseLook touch_script;
	curve_fadeout_image fade_inout_script;
	Animation enemy_anim;

	// Use this for initialization
	void Start () {
		player_obj = GameObject.FindGameObjectWithTag ("Player");
		touch_script = player_obj.GetComponent<MouseLook> ();
		fade_inout_script = fade_in_object.GetComponent<curve_fadeout_image> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Relies on Start having already looked up the player, its MouseLook and the fade script.
	/// </summary>
	public void start_the_effect(Animation anim_received) {
		enemy_anim = anim_received;
		fade_in_object.SetActive (true);
		player_obj.transform.LookAt (enemy_anim.transform.position);
		touch_script.enabled = false;
		Time.timeScale = 0.2f;
		StartCoroutine (Wait_for_effect_disable ());
	}
	IEnumerator Wait_for_effect_disable() {
		while(fade_inout_script.incrementStep < 1.0f) {
			yield return null;
		}
		enemy_anim.transform.root.gameObject.SendMessage ("start_killing_player");
		player_obj.SendMessage ("hide_gun");
	}
}
