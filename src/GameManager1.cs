using UnityEngine;

public class GameManager1 : MonoBehaviour {

	/// <summary>
	/// Set to open the weapon selection at the next menu start.
	/// </summary>
	public static bool make_weapon_selection = false;

	public static bool isMusicMute = false;

	public static bool isSoundMute = false;

	/// <summary>
	/// The mute flags start from the saved settings ("yes" means muted).
	/// </summary>
	void Awake() {
		isMusicMute = PlayerPrefs.GetString("Music") == "yes";
		isSoundMute = PlayerPrefs.GetString("Sound") == "yes";
	}
}
