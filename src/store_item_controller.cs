/*
 * Keeps counts of four consumables loaded from PlayerPrefs, shows them through InGameGUI, and
 * spends them on request. In Start the counts are loaded before gui_script is found, so
 * calculate_variable_values skips its GUI update there, and Start calls set_gui_values afterwards.
 * Each spending method first looks up the "first_person" object, keeping the last one found in
 * player if none exists now. Every decrement is written back to PlayerPrefs, so stock carries
 * between sessions. The shield count is loaded and displayed but never spent here.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour {

    private GameObject player;

    private InGameGUI gui_script;

    // air_strike
    private int air_strike_count;
    private bool can_bombar;

    // medic_pack
    private int medic_pack_count;

    // shield
    private int shield_count;

    // rocket
    private int rocket_count;

    public GameObject jet;

    void Awake()
    {
        set_player_prefs();
    }

    void Start()
    {
        calculate_variable_values();

        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        set_gui_values();

        can_bombar = true;

        if (GameObject.FindGameObjectWithTag("first_person"))
        {
            player = GameObject.FindGameObjectWithTag("first_person");
        }
    }

    public void set_player_prefs()
    {
        
    }

    public void calculate_variable_values()
    {
        // GetInt returns 0 for a missing key, so a first run shows zero of every item.
        air_strike_count = PlayerPrefs.GetInt("air_strike_count");
        medic_pack_count = PlayerPrefs.GetInt("medic_pack_count");
        shield_count     = PlayerPrefs.GetInt("shield_count");
        rocket_count     = PlayerPrefs.GetInt("rocket_count");

        if(gui_script != null)
        {
            set_gui_values();
        }
    }

    public void set_gui_values()
    {
        // Counts are passed in the order air strike, medic pack, shield, rocket.
        gui_script.set_items_gui_values(air_strike_count, medic_pack_count, shield_count, rocket_count);
    }

    public void bombard_enemies()
    {
        if (GameObject.FindGameObjectWithTag("first_person"))
        {
            player = GameObject.FindGameObjectWithTag("first_person");
        }

        if (air_strike_count > 0)
        {

            

            // If neither tagged object exists, the jet is placed relative to the world origin.
            Vector3 player_pos = Vector3.zero;

            if (GameObject.FindGameObjectWithTag("first_person") != null)
            {
                player_pos = GameObject.FindGameObjectWithTag("first_person").transform.position;
            }
            else if (GameObject.FindGameObjectWithTag("first_person_cam") != null)
            {
                player_pos = GameObject.FindGameObjectWithTag("first_person_cam").transform.position;
            }

            // The jet spawns 10 units along negative x and 2 below the player, then faces the
            // player. A player at (5,1,0) gives a spawn point of (-5,-1,0).
            GameObject i_jet = Instantiate(jet, new Vector3(player_pos.x - 10, player_pos.y - 2, player_pos.z), Quaternion.identity);
            i_jet.transform.LookAt(player_pos);
            consume_air_strike();
        }

    }


    

    public void consume_air_strike()
    {
        if (GameObject.FindGameObjectWithTag("first_person"))
        {
            player = GameObject.FindGameObjectWithTag("first_person");
        }

        // The count never goes below zero. At zero, only the GUI is refreshed.
        if (air_strike_count > 0)
        {
            air_strike_count = air_strike_count - 1;

            PlayerPrefs.SetInt("air_strike_count", air_strike_count);
        }

        set_gui_values();
    }

    public void use_medic_kit()
    {
        if (GameObject.FindGameObjectWithTag("first_person"))
        {
            player = GameObject.FindGameObjectWithTag("first_person");
        }

        // A kit is spent only if a player was found at some point. The player receives
        // "use_medic_kit" by SendMessage before the count drops.
        if (player != null && medic_pack_count > 0)
        {
           player.SendMessage("use_medic_kit");

           medic_pack_count = medic_pack_count - 1;

           PlayerPrefs.SetInt("medic_pack_count", medic_pack_count);

           set_gui_values();
        }

    }

    public void consume_rocket()
    {
        if (GameObject.FindGameObjectWithTag("first_person"))
        {
            player = GameObject.FindGameObjectWithTag("first_person");
        }

        // A rocket needs a found player and stock above zero. The count drops and is saved, but
        // player is not messaged here.
        if (player != null && rocket_count > 0)
        {
            rocket_count = rocket_count - 1;

            PlayerPrefs.SetInt("rocket_count", rocket_count);

            set_gui_values();
        }
    }

}
