using UnityEngine;
using System.Collections;

public class force_to_rigidbody : MonoBehaviour {

	public float force = 5f;

	// Use this for initialization
	void Start () {
		// Overrides the inspector value, so the field setting has no effect.
		force = -7f;
		GetComponent<Rigidbody>().AddRelativeForce (force * Vector3.left);
		// Invoke does not run a coroutine method, so isKinematic is never set by this call.
		Invoke ("make_kinematics", 2.5f);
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
