using UnityEngine;

/// <summary>
/// Hands out the wander points, one soldier a point, as dest_positions does for firing points.
/// </summary>
public class position_distributor : MonoBehaviour {

	public Transform[] dest_pos = new Transform[0];

	private bool[] pos_free_lock;

	int counter;

	void Awake () {
		pos_free_lock = new bool[dest_pos.Length];
	}

	/// <summary>
	/// Picks a free point at random, releases the caller's old one and hands the new one on.
	/// </summary>
	public void get_random_position(enemy_movement1 movement_script, int recieve) {
		counter = Random.Range(0, dest_pos.Length);
		while (pos_free_lock[counter]) {
			counter = Random.Range(0, dest_pos.Length);
		}
		if (recieve != -1) {
			pos_free_lock[recieve] = false;
		}
		pos_free_lock[counter] = true;
		movement_script.set_next_firing_pos(dest_pos[counter], counter);
	}
}
