// The start: builds the menu or a level scene, presses its buttons and runs it at 30 frames a
// second on the stand-in engine, printing the log.
//   menu [press ...]
//   level N [seconds] [press ...]
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || (args[0] != "menu" && args[0] != "level"))
        {
            Console.WriteLine("usage: menu [press ...] | level N [seconds] [press ...]");
            return 1;
        }
        Engine.Reset();
        bool menu = args[0] == "menu";
        // The application identifier and company name are set before any scene is built, because
        // links builds its static store addresses from these two values when that class is first
        // used.
        Application.identifier = "com.example.shooter";
        Application.companyName = "Example";
        // Each of these strings is the name of a method in the game's code; switch_to_ist_person
        // is on player_switcher and game_is_ended is on InGameGUI.
        Engine.trace.UnionWith(new[] { "my_spawn_id", "set_humvee_path", "switch_to_ist_person", "game_is_ended" });
        scene s = menu ? scenes.menu() : scenes.level(int.Parse(args[1]));
        // The second level argument counts as seconds only if it parses as a number. With "level 3
        // 12 x", the run lasts 12 seconds and the presses start at index 3. With "level 3 x", it
        // lasts 20 seconds and the presses start at index 2. The menu always runs 1 second.
        bool timed = !menu && args.Length > 2 && float.TryParse(args[2], out _);
        float seconds = timed ? float.Parse(args[2]) : menu ? 1 : 20;
        var presses = args.Skip(menu ? 1 : timed ? 3 : 2).ToList();
        // Each press is preceded by one 1/30 s frame, so every press lands on its own frame before
        // the timed run.
        foreach (string press in presses)
        {
            Engine.Frame(1f / 30);
            s.press(press);
        }
        Engine.Run(seconds);
        Console.WriteLine("--- after " + Engine.frameCount + " frames");
        if (menu)
        {
            // Skip(1) drops the Canvas, which GetComponentsInChildren lists first. The parent test
            // keeps only direct children, so a nested panel such as want_to_rate is not listed.
            Console.WriteLine("open: " + string.Join(" ", s.ui.GetComponentsInChildren<Transform>().Skip(1).Where(t => t.parent == s.ui.transform && t.gameObject.activeSelf).Select(t => t.name)));
            foreach (string key in new[] { "Music", "Sound", "total_coins", "air_strike_count", "medic_pack_count", "levels_unlocked", "rate_us_pressed" })
                Console.WriteLine(key + " = " + (!PlayerPrefs.HasKey(key) ? "-" : PlayerPrefs.GetString(key) != "" ? PlayerPrefs.GetString(key) : PlayerPrefs.GetInt(key).ToString()));
            Console.WriteLine("level chosen: " + GameManager.level_no);
        }
        else
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("enemy_soldier").Concat(GameObject.FindGameObjectsWithTag("Enemy")))
                Console.WriteLine(g.tag + " " + g.name + " at " + g.transform.position);
        return 0;
    }
}
