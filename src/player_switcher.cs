using UnityEngine;

/// <summary>
/// The player's view (the object tagged breath): switches between the third-person player on the
/// rail and the first-person player, and shows or hides the in-game panel.
/// </summary>
public class player_switcher : MonoBehaviour {

	public GameObject first_person;

	public GameObject third_person;

	public GameObject ingame_panel;

	bool level_completed = false;

	/// <summary>
	/// Puts the first-person player at the point; not once the level is complete.
	/// </summary>
	public void switch_to_ist_person(Transform point) {
		if (level_completed) {
			return;
		}
		first_person.transform.position = point.position;
		first_person.transform.rotation = point.rotation;
		first_person.SetActive(true);
	}

	/// <summary>
	/// Shows the third-person player at the first person's place; once the level is complete its
	/// rail is done, so it stays shown.
	/// </summary>
	public void switch_to_3rd_person() {
		third_person.GetComponent<SmoothPlayerMovement_FN>().enabled = !level_completed;
		third_person.transform.position = first_person.transform.position;
		third_person.transform.rotation = first_person.transform.rotation;
		first_person.SetActive(false);
		third_person.SetActive(true);
	}

	public void this_is_level_com() {
		level_completed = true;
	}

	public void set_ingame_panel_off() {
		ingame_panel.SetActive(false);
	}

	public void set_ingame_panel_on() {
		ingame_panel.SetActive(true);
	}
}
