/*
 * Hides its own GameObject as soon as the scene starts.
 */
using UnityEngine;

public class enable_false : MonoBehaviour {

	
	void Start () {
		gameObject.SetActive (false);
	}
	
	
	void Update () {
	
	}
}
