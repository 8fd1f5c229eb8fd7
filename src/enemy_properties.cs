using UnityEngine;

/// <summary>
/// Only stores the spawn id sent by the spawner.
/// </summary>
public class enemy_properties : MonoBehaviour {

	int my_id;

	// Use this for initialization
	void Start () {
	}

	public void my_spawn_id(int id) {
		my_id = id;
	}

}
