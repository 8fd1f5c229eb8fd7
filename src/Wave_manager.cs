/*
 * Places the tower prefabs at consecutive tower_pos slots, starting from a random slot and
 * wrapping to slot 0. It then activates pre-placed wave objects one per enable_next_wave call.
 * wave_count is the index of the next wave, advanced only by show_enemy, and once it reaches
 * wave.Length further calls return early. Each activation also asks the "interactive_sound"
 * object, if one exists, to play a wave sound.
 */
using UnityEngine;
using System;

public class Wave_manager : MonoBehaviour {

    private int gizmo_counter = 0;

    private int wave_count = 0;

    public GameObject[] wave = new GameObject[0];

    public GameObject[] level_fail_gizmo = new GameObject[0];

    public GameObject[] tower = new GameObject[0];

    public Transform[] tower_pos = new Transform[3];

    private bool have_wave = true;

    // Use this for initialization
    void Start ()
    {
        // The integer Range excludes its maximum, so the start slot is 0 to Length-1. With 3 slots
        // and 4 towers starting at slot 2, the towers go to slots 2, 0, 1, 2.
        int tower_pos_spawn_number = UnityEngine.Random.Range(0, tower_pos.Length);

        foreach (GameObject t in tower)
        {
            if(t != null && tower_pos_spawn_number >= 0 && tower_pos_spawn_number < tower_pos.Length)
            {
                Instantiate(t, tower_pos[tower_pos_spawn_number].position, tower_pos[tower_pos_spawn_number].rotation);

                tower_pos_spawn_number++;

            }

            if(tower_pos_spawn_number >= tower_pos.Length)
            {
                tower_pos_spawn_number = 0;
            }

            
        }
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}


    public void enable_next_wave()
    {
        if (wave.Length == 0 || wave.Length <= wave_count)
            return;

        if (wave[wave_count] != null && have_wave)
        {
            show_enemy();

            have_wave = false;

            if(GameObject.FindGameObjectWithTag("interactive_sound") != null)
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_wave_sound");

            if (gizmo_counter <= level_fail_gizmo.Length)
            {
            }

            // Counts the waves activated through this method.
            gizmo_counter = gizmo_counter + 1;


            have_wave = true;
        }
    }




    /// <summary>
    /// Activates the current wave and moves the index on. Called directly, it skips the null and
    /// have_wave checks of enable_next_wave.
    /// </summary>
    public void show_enemy()
    {
        wave[wave_count].SetActive(true);
        wave_count = wave_count + 1;
        have_wave = true;
    }

}
