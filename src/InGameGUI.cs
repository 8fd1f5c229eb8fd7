using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD: the store items' counts, the level's rockets and the end panels.
/// </summary>
public class InGameGUI : MonoBehaviour {

	public enum game_mode { start_game, game_ended }

	[HideInInspector]
	public int Mode;

	[HideInInspector]
	public int total_level_rockets;

	public Text air_strike_text, medic_pack_text, shield_text, rocket_text;

	public GameObject level_complete_panel, level_failed_panel;

	void Awake () {
		Mode = (int)game_mode.start_game;
	}

	public void set_items_gui_values(int air_strike, int medic_pack, int shield, int rocket) {
		air_strike_text.text = air_strike.ToString();
		medic_pack_text.text = medic_pack.ToString();
		shield_text.text = shield.ToString();
		rocket_text.text = rocket.ToString();
	}

	/// <summary>
	/// Sent by GameManager at the level's end: shows the won or the lost panel.
	/// </summary>
	public void game_is_ended(bool won) {
		Mode = (int)game_mode.game_ended;
		level_complete_panel.SetActive(won);
		level_failed_panel.SetActive(!won);
	}
}
