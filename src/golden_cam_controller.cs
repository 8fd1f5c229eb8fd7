using UnityEngine;

/// <summary>
/// The golden bullet's camera: after the shot it goes back to where it stood before it.
/// </summary>
public class golden_cam_controller : MonoBehaviour {

	public float speed = 20f;

	Vector3 start_position;

	Quaternion start_rotation;

	bool backing = false;

	void Start () {
		start_position = transform.position;
		start_rotation = transform.rotation;
	}

	void Update () {
		if (backing) {
			transform.position = Vector3.MoveTowards(transform.position, start_position, speed * Time.deltaTime);
			if (transform.position == start_position) {
				transform.rotation = start_rotation;
				backing = false;
			}
		}
	}

	public void start_backing(GameObject bullet) {
		backing = true;
	}
}
