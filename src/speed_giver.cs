using UnityEngine;

/// <summary>
/// Marks a rail point; at an action point the player leaves the rail for first-person play.
/// </summary>
public class speed_giver : MonoBehaviour {

	public bool is_action_point = false;
}
