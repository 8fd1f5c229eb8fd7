using UnityEngine;

/// <summary>
/// Point lists of one place: its points, the humvee path of each point and the humvee's soldier
/// move points.
/// </summary>
public class class_of_trans : MonoBehaviour {

	public Transform[] trasn = new Transform[0];

	public GameObject[] trans_path = new GameObject[0];

	public Transform[] enemy_move = new Transform[0];
}
