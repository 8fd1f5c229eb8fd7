using UnityEngine;

/// <summary>
/// The waypoint list of each spawn point, indexed by spawn id.
/// </summary>
public class array_class_of_trans : MonoBehaviour {

	public class_of_trans[] class_of_trans_array = new class_of_trans[0];
}
