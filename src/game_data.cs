using UnityEngine;

public class game_data : MonoBehaviour {

	/// <summary>
	/// Set when the level ends, so the soldiers stop.
	/// </summary>
	public static bool is_game_end = false;
}
