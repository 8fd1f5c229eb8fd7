using UnityEngine;

/// <summary>
/// A turning part, such as a wheel, that turns until it is told to stop.
/// </summary>
public class rotating_part : MonoBehaviour {

	public Vector3 degrees_per_second = new Vector3(360f, 0f, 0f);

	bool rotating = true;

	void Update () {
		if (rotating) {
			Vector3 step = degrees_per_second * Time.deltaTime;
			transform.localRotation = transform.localRotation * Quaternion.Euler(step.x, step.y, step.z);
		}
	}

	public void stop_rotation() {
		rotating = false;
	}
}
