using UnityEngine;
using System.Collections;

public class force_to_rigidbody : MonoBehaviour {

	public float force = 5f;

	// Use this for initialization
	void Start () {
		// Overrides the inspector value, so the field setting has no effect.
		force = -7f;
		GetComponent<Rigidbody>().AddRelativeForce (force * Vector3.left);
		// The coroutine makes the body kinematic after 1.5 seconds, which ends the push.
		StartCoroutine (make_kinematics ());
	}
	IEnumerator make_kinematics() {
		yield return new WaitForSeconds(1.5f);
		this.GetComponent<Rigidbody> ().isKinematic = true;
	}
	// Update is called once per frame
	void Update () 
	{
		// Force added every frame, so the push depends on frame rate.
		GetComponent<Rigidbody>().AddRelativeForce (force * Vector3.left);
	}
}
