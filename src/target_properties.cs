using UnityEngine;

/// <summary>
/// The kind of cover at a firing point; a pillar also names the points to run to next.
/// </summary>
public class target_properties : MonoBehaviour {

	public bool is_blocker = false;

	public bool is_pillar = false;

	public Transform[] pillar_next_pos = new Transform[0];

	public Transform get_pillar_new_destination() {
		return pillar_next_pos[Random.Range(0, pillar_next_pos.Length)];
	}
}
