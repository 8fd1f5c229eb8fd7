/*
 * Drives level 1 through the scene_test harness, stepping time with frames and Engine.Run, then
 * checking the scene through tagged objects, found components, the log and errors. Kills use the
 * same SendMessage names the player's weapons send, so clear_enemies and finish_waves act on
 * whatever the spawner has out. finish_waves waits on GameManager's static waves_completed flag.
 * Several tests also read static counters such as GameManager.humvee_destroyed and
 * enemy_alarm_manager fields. Each test loads the level before it searches, since find and tagged
 * only see the loaded scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level: setup, waves, the end, vehicles, weapons, explosions, store, kill shot, rail.</summary>
public class level_tests : scene_test
{
    /// <summary>
    /// The name filter keeps only instances cloned from the soldier prefab, so other objects with
    /// the enemy_soldier tag are not counted.
    /// </summary>
    static GameObject[] soldiers() => all("enemy_soldier").Where(g => g.name == "soldier(Clone)").ToArray();

    /// <summary>Kills what is out, by the messages the player's weapons send.</summary>
    static void clear_enemies()
    {
        // Soldiers die through die_with_building. Each Enemy object gets both a huge damage and
        // explode, so whichever message its components answer removes it.
        foreach (GameObject g in all("enemy_soldier")) g.SendMessage("die_with_building");
        foreach (GameObject g in all("Enemy"))
        {
            g.SendMessage("damage_is", 100000);
            g.SendMessage("explode");
        }
    }

    /// <summary>
    /// Kills everything that is out, then advances one second, repeating until the static
    /// waves_completed turns true, for at most 30 rounds. If waves are still running after that,
    /// the assert fails the test.
    /// </summary>
    static void finish_waves()
    {
        for (int i = 0; i < 30 && !GameManager.waves_completed; i++)
        {
            clear_enemies();
            Engine.Run(1);
        }
        Assert.True(GameManager.waves_completed);
    }

    [Fact]
    public void setup_places_the_player_sky_towers_and_rockets()
    {
        scenes.level(1);
        // One frame lets the level's start-up code place the player and set the sky before
        // anything is read.
        frames(1);
        array_start_pos start = find<array_start_pos>();
        Assert.True(Vector3.Distance(start.player_start_pos.position, tagged("Player").transform.position) < 0.2f);
        env_start_meta sky = find<env_start_meta>();
        // The index of the chosen skybox picks the ambient colour, so the light must come from the
        // same slot as the sky.
        int i = System.Array.IndexOf(sky.skyboxes, RenderSettings.skybox);
        Assert.Equal(sky.ambient_color[i], RenderSettings.ambientLight);
        Assert.InRange(RenderSettings.fogDensity, 0.002f, 0.003f);
        // Single requires exactly one building among the on_barrel_explode objects. Its position
        // must be one of the wave manager's tower points.
        Transform tower = Object.FindObjectsOfType(typeof(on_barrel_explode)).Cast<on_barrel_explode>().Single(b => b.is_building).transform;
        Assert.Contains(find<Wave_manager>().tower_pos, p => p.position == tower.position);
        Assert.Equal(2, find<InGameGUI>().total_level_rockets);
        Assert.Equal(2, enemy_spawner.max_rockets);
        Assert.Empty(errors);
    }

    [Fact]
    public void waves_spawn_soldiers_at_the_start_points_then_helicopters_and_humvees_until_all_are_done()
    {
        scene s = scenes.level(1);
        // Tracing my_spawn_id logs each such message with its receiver, as lines like
        // "my_spawn_id(0) -> soldier(Clone)".
        Engine.trace.Add("my_spawn_id");
        Transform[] starts = find<array_start_pos>().array_enemy_pos;
        while (soldiers().Length == 0) frames(1);
        Assert.Equal(starts[0].position, soldiers()[0].transform.position);
        Engine.Run(1);
        Assert.Equal(1, count("audio: wave"));
        // After one second exactly two soldiers have come, with ids 0 and 1 in that order.
        Assert.Equal(new[] { "my_spawn_id(0) -> soldier(Clone)", "my_spawn_id(1) -> soldier(Clone)" }, log.Select(l => l.text).Where(t => t.EndsWith("soldier(Clone)")));
        Assert.Contains(all("Enemy"), g => g.name == "humvee(Clone)");
        Assert.Contains(all("Enemy"), g => g.transform.root.name == "heli(Clone)");
        GameObject humvee = all("Enemy").First(g => g.name == "humvee(Clone)");
        while (soldiers().Count(g => Vector3.Distance(g.transform.position, humvee.transform.position) < 3) < 2) frames(1);
        // Clearing the log lets the next checks see only what the remaining waves produce: a
        // second wave sound and further soldiers.
        log.Clear();
        finish_waves();
        Assert.Equal(2, count("audio: wave"));
        Assert.Contains(log, l => l.text.EndsWith("soldier(Clone)"));
        clear_enemies();
        enemy_spawner spawner = find<enemy_spawner>();
        // After the waves, invoking the helicopter and humvees brings them in after a delay:
        // nothing is out at 9 seconds, and both are out by 13.
        spawner.invoke_heli();
        spawner.invoke_humvees();
        Engine.Run(9);
        Assert.Empty(all("Enemy"));
        Engine.Run(4);
        Assert.Contains(all("Enemy"), g => g.name == "humvee(Clone)");
        Assert.Contains(all("Enemy"), g => g.transform.root.name == "heli(Clone)");
    }

    [Fact]
    public void the_win_needs_all_waves_done_and_no_enemy_left()
    {
        scene s = scenes.level(1);
        GameManager game = find<GameManager>();
        finish_waves();
        clear_enemies();
        // A soldier spawned by hand with id 0 after the waves must hold back the win. Five seconds
        // with it alive leave the game running.
        GameObject late = Object.Instantiate(s.soldier, Vector3.zero, Quaternion.identity);
        late.SendMessage("my_spawn_id", 0);
        Engine.Run(5);
        Assert.False(game.is_game_ended());
        // Killing it brings the win within five seconds. The win plays mission_accomplished once,
        // shows only the complete panel and moves the HUD out of start_game mode.
        late.SendMessage("damage_is", 1000f);
        Engine.Run(5);
        Assert.True(game.is_game_status && game.is_game_ended() && game_data.is_game_end);
        Assert.Equal(1, count("audio: mission_accomplished"));
        InGameGUI hud = find<InGameGUI>();
        Assert.True(hud.level_complete_panel.activeSelf);
        Assert.False(hud.level_failed_panel.activeSelf);
        Assert.NotEqual((int)InGameGUI.game_mode.start_game, hud.Mode);
        // One second later the view is back on the Player object and the first_person object is
        // gone.
        Engine.Run(1);
        Assert.NotNull(tagged("Player"));
        Assert.Null(tagged("first_person"));
    }

    [Fact]
    public void the_loss_ends_the_level_and_only_the_first_end_counts()
    {
        scenes.level(1);
        Engine.Run(1);
        GameManager game = find<GameManager>();
        // player_dead ends the game within a second, with one fail sound and the failed panel
        // shown.
        game.player_dead();
        Engine.Run(1);
        Assert.True(game_data.is_game_end);
        Assert.Equal(1, count("audio: mission_fail"));
        InGameGUI hud = find<InGameGUI>();
        Assert.True(hud.level_failed_panel.activeSelf);
        // Once the game has ended, further loss and win calls change nothing: still one fail
        // sound, no win sound and no complete panel.
        game.game_lost_called();
        game.call_for_win_animation();
        Engine.Run(4);
        Assert.Equal(1, count("audio: mission_fail"));
        Assert.Equal(0, count("audio: mission_accomplished"));
        Assert.False(hud.level_complete_panel.activeSelf);
    }

    [Fact]
    public void alarm_voice_lines_come_at_multiples_of_ten_bullets_per_alarmed_soldier()
    {
        scenes.level(1);
        frames(1);
        GameObject alarm = tagged("alarm_manager");
        // With two soldiers alarmed, only 20 and 40 are multiples of ten per soldier (20/2 = 10,
        // 40/2 = 20), so two of the four counts give a voice line.
        enemy_alarm_manager.enemy_alarmed = 2;
        foreach (int bullets in new[] { 10, 20, 30, 40 })
        {
            enemy_alarm_manager.bullets_count_enemy = bullets;
            alarm.SendMessage("check_for_sound");
        }
        Assert.Equal(2, log.Count(l => l.text.StartsWith("audio: mans_left_")));
        // With zero soldiers alarmed, the check must still run without logging an error.
        enemy_alarm_manager.enemy_alarmed = 0;
        alarm.SendMessage("check_for_sound");
        Assert.Empty(errors);
    }

    [Fact]
    public void humvee_drives_stops_lets_two_soldiers_out_and_takes_damage_only_when_stopped()
    {
        scene s = scenes.level(1);
        Engine.Run(1);
        GameObject humvee = all("Enemy").First(g => g.name == "humvee(Clone)");
        humvee_controller car = humvee.GetComponent<humvee_controller>();
        Vector3 end = Object.FindObjectsOfType(typeof(CameraPathAnimator)).Cast<CameraPathAnimator>().Single(p => p.animationObject == humvee.transform).points.Last().position;
        // A hit while the humvee drives does nothing, so it still exists a frame later.
        humvee.SendMessage("damage_is", 100000);
        frames(1);
        Assert.True(humvee);
        // Allows up to 300 frames for the first door to open when the humvee stops, then requires
        // every door to be open.
        for (int i = 0; i < 300 && !car.doors[0].GetBool("open"); i++) frames(1);
        Assert.True(car.doors.All(d => d.GetBool("open")));
        Transform wheel = humvee.GetComponentInChildren<rotating_part>().transform;
        // Once stopped, the wheel keeps its rotation over 1.2 seconds, and by then the doors are
        // shut again.
        Quaternion turned = wheel.localRotation;
        Engine.Run(1.2f);
        Assert.Equal(turned, wheel.localRotation);
        Assert.False(car.doors[0].GetBool("open"));
        GameObject[] out_of_car = soldiers().Where(g => Vector3.Distance(g.transform.position, humvee.transform.position) < 3).ToArray();
        // Exactly two soldiers got out near the humvee.
        Assert.Equal(2, out_of_car.Length);

        // Sending one of them to the humvee's first move point hands it from humvee_enemy_move to
        // enemy_attacking_1 within 15 seconds. Meanwhile the humvee rests at the last point of its
        // camera path.
        Transform move = humvee.GetComponent<class_of_trans>().enemy_move[0];
        Engine.Run(1);
        out_of_car[0].SendMessage("Go_to_pos", move);
        Engine.Run(15);
        Assert.True(out_of_car[0].GetComponent<enemy_attacking_1>().enabled);
        Assert.False(out_of_car[0].GetComponent<humvee_enemy_move>().enabled);
        Assert.Equal(end, humvee.transform.position);

        // While stopped, 600 damage destroys it in one frame. It is counted once, plays
        // barrel_shot once and leaves a force_to_rigidbody object behind.
        humvee.SendMessage("damage_is", 600);
        frames(1);
        Assert.False(humvee);
        Assert.Equal(1, GameManager.humvee_destroyed);
        Assert.Equal(1, count("audio: barrel_shot"));
        Assert.NotNull(find<force_to_rigidbody>());
        // A second humvee, made directly by the spawner and exploded by message, also counts,
        // which brings the total to 2.
        find<enemy_spawner>().make_humvee();
        GameObject next = all("Enemy").Last(g => g.name == "humvee(Clone)");
        next.SendMessage("explode");
        frames(1);
        Assert.False(next);
        Assert.Equal(2, GameManager.humvee_destroyed);
    }

    [Fact]
    public void helicopter_counts_once_and_passes_its_last_hit_to_its_soldiers()
    {
        scene s = scenes.level(1);
        frames(1);
        // Both helicopter prefabs must behave alike, so the static count reaches 2 and
        // building_blast plays twice.
        foreach (GameObject prefab in new[] { s.heli, s.heli_plain })
        {
            GameObject rig = Object.Instantiate(prefab, new Vector3(0, 15, 60), Quaternion.identity);
            // The body is the one Enemy object under this rig's root.
            GameObject body = all("Enemy").Single(g => g.transform.root == rig.transform);
            enemy_damage gunner = rig.GetComponentInChildren<enemy_damage>();
            frames(1);
            // The first hit, even at 999, leaves the body tagged Enemy. Two hits of 50 then untag
            // it and leave the gunner at health 50, the last hit's amount.
            body.SendMessage("damage_is", 999);
            Assert.Equal("Enemy", body.tag);
            body.SendMessage("damage_is", 50);
            body.SendMessage("damage_is", 50);
            Assert.Equal(50, gunner.health);
            Assert.Equal("Untagged", body.tag);
            frames(1);
            // One frame after that, the whole rig is gone.
            Assert.False(rig);
        }
        Assert.Equal(2, GameManager.heli_destroyed);
        Assert.Equal(2, count("audio: building_blast"));
    }

    [Fact]
    public void mounted_weapon_fires_in_range_and_only_in_start_game_mode()
    {
        scenes.level(1);
        Engine.Run(1);
        // The helicopter is removed first so that no heli bullets are counted, and one second
        // later no bullet exists.
        all("Enemy").Single(g => g.GetComponent<heli_controller_1>()).SendMessage("damage_is", 100000);
        Engine.Run(1);
        Assert.Null(find<enemy_bullet_mover>());
        GameObject humvee = all("Enemy").First(g => g.name == "humvee(Clone)");
        // Moving the first-person view 10 units along -z from the humvee brings it in range, and a
        // bullet appears within half a second.
        tagged("first_person").transform.position = humvee.transform.position + new Vector3(0, 0, -10);
        Engine.Run(0.5f);
        Assert.NotNull(find<enemy_bullet_mover>());
        // Switching the HUD to game_ended stops the firing, and after 3 seconds no bullet is left.
        find<InGameGUI>().Mode = (int)InGameGUI.game_mode.game_ended;
        Engine.Run(3);
        Assert.Null(find<enemy_bullet_mover>());
    }

    [Fact]
    public void rocket_weapon_switches_between_bullets_and_rockets()
    {
        scene s = scenes.level(1);
        frames(1);
        Object.Instantiate(s.heli, new Vector3(0, 15, 60), Quaternion.identity);
        var seen = new HashSet<string>();
        // Watches 1200 frames (30 × 40), collecting the names of every live enemy_bullet_mover.
        // Both bullets and rockets must appear.
        for (int i = 0; i < 30 * 40; i++)
        {
            frames(1);
            foreach (Object b in Object.FindObjectsOfType(typeof(enemy_bullet_mover))) seen.Add(b.name);
        }
        Assert.Equal(new[] { "bullet(Clone)", "rocket(Clone)" }, seen.OrderBy(n => n));
    }

    [Fact]
    public void building_falls_on_its_fifteenth_hit_and_a_rocket_blows_up_a_barrel_at_once()
    {
        scene s = scenes.level(1);
        frames(1);
        GameObject tower = Object.FindObjectsOfType(typeof(on_barrel_explode)).Cast<on_barrel_explode>().Single(b => b.is_building).gameObject;
        // Fourteen explode_barrel hits leave the tower standing two frames later. The fifteenth
        // brings it down with one building_blast sound.
        for (int i = 0; i < 14; i++) tower.SendMessage("explode_barrel");
        frames(2);
        Assert.True(tower);
        tower.SendMessage("explode_barrel");
        frames(2);
        Assert.False(tower);
        Assert.Equal(1, count("audio: building_blast"));
        // With the tower gone, find returns another on_barrel_explode, and a single
        // explode_barrel_rocket destroys it.
        GameObject barrel = find<on_barrel_explode>().gameObject;
        barrel.SendMessage("explode_barrel_rocket");
        frames(2);
        Assert.False(barrel);
        Assert.Equal(1, count("audio: barrel_shot"));
    }

    [Fact]
    public void store_items_are_used_saved_and_shown_but_not_below_zero()
    {
        // Stock is saved before the level loads so the HUD shows it at start: 1 air strike, 1
        // medic pack, 0 shields and 1 rocket.
        PlayerPrefs.SetInt("air_strike_count", 1);
        PlayerPrefs.SetInt("medic_pack_count", 1);
        PlayerPrefs.SetInt("rocket_count", 1);
        scene s = scenes.level(1);
        frames(1);
        InGameGUI hud = find<InGameGUI>();
        Assert.Equal(new[] { "1", "1", "0", "1" }, new[] { hud.air_strike_text, hud.medic_pack_text, hud.shield_text, hud.rocket_text }.Select(t => t.text));
        player_properties player = tagged("first_person").GetComponent<player_properties>();
        // Each item is used twice with one in stock, so the second use does nothing: health goes
        // from 20 to 100 once and then stays at 20.
        s.press("bombard_enemies");
        s.press("bombard_enemies");
        player.health = 20;
        s.press("use_medic_kit");
        Assert.Equal(100, player.health);
        player.health = 20;
        s.press("use_medic_kit");
        Assert.Equal(20, player.health);
        s.press("consume_rocket");
        s.press("consume_rocket");
        // After all the presses exactly one jet exists.
        Assert.Equal(1, Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "jet(Clone)"));
        // The saved counts and the HUD texts all end at zero, not below.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { "air_strike_count", "medic_pack_count", "rocket_count" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { hud.air_strike_text, hud.medic_pack_text, hud.shield_text, hud.rocket_text }.Select(t => t.text));
    }

    [Fact]
    public void golden_bullet_flies_to_its_soldier_kills_it_and_the_camera_comes_back()
    {
        scene s = scenes.level(1);
        Engine.Run(1);
        GameObject target = soldiers()[0];
        GameObject bullet = Object.Instantiate(s.golden_bullet, tagged("first_person").transform.position, Quaternion.identity);
        var shot = bullet.GetComponent<golden_effect_controller>();
        // Giving the bullet its target point and object starts the shot and halves the time scale.
        shot.set_final_target(target.transform.position);
        shot.set_final_gb(target);
        Assert.Equal(0.5f, Time.timeScale);
        GameObject cam = shot.cam_object;
        Vector3 cam_start = cam.transform.position;
        // Within two frames the shot's camera has left its place and the in-game panel is hidden.
        frames(2);
        Assert.NotEqual(cam_start, cam.transform.position);
        Assert.False(tagged("breath").GetComponent<player_switcher>().ingame_panel.activeSelf);
        // Within six seconds the bullet is gone and the soldier dead. Time scale, camera position
        // and panel are all restored.
        Engine.Run(6);
        Assert.False(bullet);
        Assert.True(target.GetComponent<enemy_damage>().is_dead);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(cam_start, cam.transform.position);
        Assert.True(tagged("breath").GetComponent<player_switcher>().ingame_panel.activeSelf);
        // Each of the four golden sounds plays exactly once.
        foreach (string clip in new[] { "golden_shot", "golden_fire", "golden_moving", "golden_hit" }) Assert.Equal(1, count("audio: " + clip));
    }

    [Fact]
    public void player_death_effect_slows_time_turns_to_the_killer_and_hides_the_gun()
    {
        scenes.level(1);
        Engine.Run(1);
        GameObject killer = soldiers()[0];
        GameObject player = tagged("Player");
        // Starting the effect with the killer's Animation drops the time scale to 0.2 and turns
        // off mouse look.
        find<enemy_effect_controller>().start_the_effect(killer.GetComponentInChildren<Animation>());
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(player.GetComponent<MouseLook>().enabled);
        GameObject gun = player.GetComponent<player_properties>().gun;
        // The gun is still shown after 3 seconds and hidden by 6.
        Engine.Run(3);
        Assert.True(gun.activeSelf);
        Engine.Run(3);
        Assert.False(gun.activeSelf);
        // The effect sends start_killing_player, which nothing in the scene receives, so this
        // error is expected.
        Assert.Contains("SendMessage start_killing_player has no receiver!", errors);
    }

    [Fact]
    public void rail_carries_the_player_to_the_action_point_then_first_person_takes_over()
    {
        scenes.level(1);
        GameObject player = tagged("Player");
        // Single requires exactly one action point on the rail. Within 10 seconds the Player
        // object is switched off and first_person stands exactly there.
        Transform action = Object.FindObjectsOfType(typeof(speed_giver)).Cast<speed_giver>().Single(p => p.is_action_point).transform;
        Engine.Run(10);
        Assert.False(player.activeSelf);
        Assert.Equal(action.position, tagged("first_person").transform.position);
    }

    [Fact]
    public void rail_reverses_at_its_end()
    {
        scenes.level(1);
        GameObject player = tagged("Player");
        // With no action point the player rides the whole rail.
        foreach (Object p in Object.FindObjectsOfType(typeof(speed_giver))) ((speed_giver)p).is_action_point = false;
        // furthest records the largest z reached. Once that is past 11, back records the smallest
        // z seen after it.
        float furthest = 0, back = 99;
        for (int i = 0; i < 30 * 10; i++)
        {
            frames(1);
            furthest = System.Math.Max(furthest, player.transform.position.z);
            if (furthest > 11) back = System.Math.Min(back, player.transform.position.z);
        }
        Assert.True(player.activeSelf && furthest > 11);
        // Back to the first point, not on to the rail's tagged parent.
        Assert.InRange(back, 5, 7);
        Assert.Empty(errors);
    }

    [Fact]
    public void animation_clip_is_found_by_name_or_logged_missing()
    {
        var animator = new GameObject("model").AddComponent<Animator>();
        // The search runs only over the controller's clip list, matching by name.
        animator.runtimeAnimatorController.animationClips = new[] { new AnimationClip { name = "run" } };
        Assert.Equal("run", enemy_attacking_1.GetAnimationClipFromAnimatorByName(animator, "run").name);
        Assert.Null(enemy_attacking_1.GetAnimationClipFromAnimatorByName(animator, "fly"));
        // A missing name returns null and logs exactly one error.
        Assert.Equal(new[] { "Animation clip: fly not found" }, errors);
    }
}
