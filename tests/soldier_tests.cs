/*
 * Scenario tests for the soldier enemies: each builds level 1, advances time, forces animator
 * states through play in place of the animation controller, and sends the scripts' messages. Each
 * then checks positions, animator flags, the static counters on enemy_alarm_manager and
 * GameManager, and the audio lines in the caught log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The soldiers: patrol, attack, wander and cover, death, alarm lines.</summary>
public class soldier_tests : scene_test
{
    /// <summary>The level after its first wave came out: two soldiers, spawn ids 0 and 1.</summary>
    static GameObject[] first_wave()
    {
        scenes.level(1);
        Engine.Run(1);
        // The name filter keeps only instantiated soldier prefabs and leaves out any other object
        // tagged enemy_soldier.
        return all("enemy_soldier").Where(g => g.name == "soldier(Clone)").ToArray();
    }

    static Animator anim(GameObject soldier) => soldier.GetComponentInChildren<Animator>();

    /// <summary>Plays a state for a few frames, as the animation controller would, then leaves it.</summary>
    static void play(GameObject soldier, string state, string tag = "", int n = 6)
    {
        // The tag defaults to empty; returning to moving for two frames lets scripts that act when
        // a state ends run before the test goes on.
        anim(soldier).Play(state, tag);
        frames(n);
        anim(soldier).Play("moving");
        frames(2);
    }

    [Fact]
    public void patrol_soldiers_walk_their_routes_react_to_their_own_hits_and_each_fires_at_the_player()
    {
        GameObject[] wave = first_wave();
        (GameObject walker, GameObject idle) = (wave[0], wave[1]);
        // Route 0 of the level's route holder: the walker stands on its first point, and after an
        // idle pass and one second it stands on its second.
        Transform[] route = find<array_class_of_trans>().class_of_trans_array[0].trasn;
        Assert.Equal(route[0].position, walker.transform.position);
        play(walker, "idle_state");
        Engine.Run(1);
        Assert.Equal(route[1].position, walker.transform.position);
        play(walker, "idle_state");
        // Both soldiers are hit. The walker then takes hit_state and first_reaction_state and the
        // idle one takes hit_state_2, after which both leave patrol movement for attacking.
        walker.SendMessage("hit_play_2");
        idle.SendMessage("hit_play_2");
        play(walker, "hit_state");
        Assert.True(anim(walker).GetBool("being_react"));
        play(walker, "first_reaction_state");
        play(idle, "hit_state_2");
        Assert.All(wave, g => Assert.False(g.GetComponent<enemy_movement2>().enabled));
        Assert.All(wave, g => Assert.True(g.GetComponent<enemy_attacking_1>().enabled));
        Engine.Run(4);
        foreach (GameObject soldier in wave)
        {
            // The shared counter is read per soldier, so each must add bullets over its own two
            // shooting passes.
            int fired = enemy_alarm_manager.bullets_count_enemy;
            play(soldier, "shooting_state");
            play(soldier, "shooting_state");
            Assert.True(enemy_alarm_manager.bullets_count_enemy > fired);
        }
    }

    [Fact]
    public void attack_runs_to_its_spot_fires_at_the_player_crouches_and_stops_when_dead()
    {
        GameObject soldier = first_wave()[0];
        // start_action starts the run to point 0 of the first dest_positions route, and four
        // seconds are enough to reach it.
        soldier.SendMessage("start_action");
        Engine.Run(4);
        Assert.Equal(find<dest_positions>().array_class_of_trans[0].trasn[0].position, soldier.transform.position);
        Assert.True(anim(soldier).GetBool("attack"));
        play(soldier, "shooting_state");
        Assert.Equal(1, enemy_alarm_manager.enemy_alarmed);
        Assert.True(enemy_alarm_manager.bullets_count_enemy > 0);
        Assert.True(count("audio: fire") > 0);
        play(soldier, "shooting_state");
        // After two shooting passes the shoot flag is off; make_shoot_false, a crouch and then a
        // shooting state leave Idle set.
        Assert.False(anim(soldier).GetBool("shoot"));
        soldier.SendMessage("make_shoot_false");
        play(soldier, "crouch_state");
        anim(soldier).Play("shooting_state");
        frames(3);
        Assert.True(anim(soldier).GetBool("Idle"));
        soldier.SendMessage("make_shoot_true");
        // Shooting is re-enabled before the fatal damage, so a counter that stays flat over ten
        // frames shows the dead soldier stops on its own.
        soldier.SendMessage("damage_is", 1000f);
        int fired = enemy_alarm_manager.bullets_count_enemy;
        frames(10);
        Assert.Equal(fired, enemy_alarm_manager.bullets_count_enemy);
    }

    [Fact]
    public void attack_stops_at_the_games_end_and_a_hit_halts_the_run()
    {
        GameObject soldier = first_wave()[0];
        soldier.SendMessage("start_action");
        frames(5);
        // A hit freezes the run until hit_state has played, and ending the game through
        // player_dead freezes it again.
        soldier.SendMessage("play_hit_2");
        Vector3 at = soldier.transform.position;
        frames(5);
        Assert.Equal(at, soldier.transform.position);
        play(soldier, "hit_state", n: 10);
        Assert.NotEqual(at, soldier.transform.position);
        find<GameManager>().player_dead();
        at = soldier.transform.position;
        frames(5);
        Assert.Equal(at, soldier.transform.position);
    }

    static GameObject wander_soldier(bool pillars)
    {
        scenes.level(1);
        frames(1);
        // Every destination point becomes either a pillar or a blocker, so the cover picked later
        // is of a known kind.
        foreach (target_properties t in find<dest_positions>().dest_pos.Select(p => p.GetComponent<target_properties>()))
            (t.is_blocker, t.is_pillar) = (!pillars, pillars);
        Engine.Run(0.5f);
        return find<enemy_movement1>().gameObject;
    }

    /// <summary>
    /// Straight-line distance; on a tie the earlier point wins because OrderBy keeps order.
    /// </summary>
    static Transform nearest(Transform[] points, GameObject g) => points.OrderBy(p => Vector3.Distance(p.position, g.transform.position)).First();

    [Fact]
    public void wander_soldier_looks_around_at_each_point_then_takes_a_blocker_for_cover()
    {
        GameObject soldier = wander_soldier(false);
        Transform[] wander = find<position_distributor>().dest_pos;
        Engine.Run(5);
        Transform first = nearest(wander, soldier);
        Assert.True(Vector3.Distance(first.position, soldier.transform.position) <= 1);
        Assert.True(anim(soldier).GetBool("look_here_there"));
        // Playing look with its tag ends the look-around, and the soldier then heads to a
        // different wander point.
        play(soldier, "look", "look_here_there_tag");
        Engine.Run(5);
        Assert.NotEqual(first, nearest(wander, soldier));

        // start_firing sends it to the nearest cover to crouch. Fifteen firing passes then raise
        // after_fire_simple_run, and it runs to another cover.
        soldier.SendMessage("start_firing");
        Engine.Run(8);
        Transform cover = nearest(find<dest_positions>().dest_pos, soldier);
        Assert.True(Vector3.Distance(cover.position, soldier.transform.position) <= 1);
        Assert.True(anim(soldier).GetBool("crouch"));
        for (int i = 0; i < 15; i++) play(soldier, "fire", "firing_stand_tag");
        Assert.True(anim(soldier).GetBool("after_fire_simple_run"));
        Engine.Run(8);
        Assert.NotEqual(cover, nearest(find<dest_positions>().dest_pos, soldier));
    }

    [Fact]
    public void wander_soldier_at_a_pillar_runs_on_to_the_pillars_next_point_and_fires()
    {
        GameObject soldier = wander_soldier(true);
        Engine.Run(5);
        soldier.SendMessage("start_firing");
        Engine.Run(8);
        target_properties pillar = nearest(find<dest_positions>().dest_pos, soldier).GetComponent<target_properties>();
        Assert.True(pillar.is_pillar && anim(soldier).GetBool("idle_pillar"));
        // Idling with the pillar tag sends it to within two units of the pillar's first next
        // point.
        anim(soldier).Play("idle", "idle_for_pillar");
        Engine.Run(4);
        Assert.True(Vector3.Distance(pillar.pillar_next_pos[0].position, soldier.transform.position) < 2);
        Assert.True(anim(soldier).GetBool("start_fire_for_pillar"));
        play(soldier, "fire", "firing_stand_tag");
        // Twenty frames without firing leave start_fire_for_pillar set; the loop starting at 1,
        // plus the pass above, makes fifteen passes.
        frames(20);
        Assert.True(anim(soldier).GetBool("start_fire_for_pillar"));
        for (int i = 1; i < 15; i++) play(soldier, "fire", "firing_stand_tag");
        Assert.True(anim(soldier).GetBool("after_fire_simple_run"));
    }

    [Fact]
    public void barrel_kills_the_soldiers_within_six_units_and_the_wave_counts_them_gone()
    {
        GameObject[] wave = first_wave();
        GameObject barrel = find<on_barrel_explode>().gameObject;
        // Single throws unless exactly one soldier lies within six units of the barrel, so the
        // wave must have one near and one far.
        GameObject near = wave.Single(g => Vector3.Distance(g.transform.position, barrel.transform.position) < 6);
        GameObject far = wave.Single(g => g != near);
        barrel.SendMessage("explode_barrel");
        frames(2);
        Assert.True(near.GetComponent<enemy_damage>().is_dead);
        Assert.False(near.GetComponent<enemy_movement2>().enabled);
        Assert.False(far.GetComponent<enemy_damage>().is_dead);
        Assert.Equal(1, GameManager.soldier_killed);
        Assert.Equal(new[] { far }, all("enemy_soldier").Where(g => g.name == "soldier(Clone)"));
        // A destroyed Unity object converts to false, so this checks that the explosion removed
        // the barrel.
        Assert.False(barrel);
        Assert.Equal(1, count("audio: barrel_shot"));
        // More damage to the dead soldier must not count it a second time.
        near.SendMessage("damage_is", 50f);
        Assert.Equal(1, GameManager.soldier_killed);
    }
}
