using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource on its object, one message a sound; none
/// plays while the sound is muted.
/// </summary>
public class sound_controller : MonoBehaviour {

	public AudioClip mission_accomplished, generic_mission_fail, wave_sound, fire_sound, building_blast, barrel_shot, golden_shot, moving_sound, hit_sound, click;

	/// <summary>
	/// Voice lines 1 to 4.
	/// </summary>
	public AudioClip[] mans_left = new AudioClip[4];

	void play(AudioClip clip) {
		if (!GameManager1.isSoundMute && clip != null) {
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	public void play_mission_accomplished() { play(mission_accomplished); }

	public void play_generic_mission_fail() { play(generic_mission_fail); }

	public void play_wave_sound() { play(wave_sound); }

	public void play_mans_left(int n) { play(mans_left[n - 1]); }

	public void play_fire_sound() { play(fire_sound); }

	public void building_blast_sound() { play(building_blast); }

	public void barrel_shot_sound() { play(barrel_shot); }

	public void play_golden_shot() { play(golden_shot); }

	public void play_moving_sound() { play(moving_sound); }

	public void play_hit_sound() { play(hit_sound); }

	public void Click() { play(click); }
}
