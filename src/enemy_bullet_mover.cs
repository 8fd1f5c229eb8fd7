using UnityEngine;

/// <summary>
/// Flies a bullet or rocket to target at its speed, then removes it.
/// </summary>
public class enemy_bullet_mover : MonoBehaviour {

	public float speed = 60f;

	[HideInInspector]
	public Vector3 target;

	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target) {
			Destroy(gameObject);
		}
	}
}
