/*
 * Smoke tests: the menu and level 1 must build and run for a second with no logged error beyond
 * the listed missing receivers. Two small level scripts are also checked on their own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class start_tests : scene_test
{
    /// <summary>The messages that no script here receives: optional, or for parts the game does not hold.</summary>
    static readonly string[] no_receiver = { "start_shooting", "start_killing_player", "change_music", "play_under_heavy_fire" };

    /// <summary>
    /// Each error must equal the missing-receiver text for one listed message, and any other error
    /// fails the test.
    /// </summary>
    void assert_clean_log() => Assert.All(errors, e => Assert.Contains(no_receiver, m => e == "SendMessage " + m + " has no receiver!"));

    [Fact]
    public void menu_scene_builds_and_runs()
    {
        scenes.menu();
        Engine.Run(1);
        assert_clean_log();
        Assert.True(tagged("MainCamera") && find<main_menu_1>());
    }

    [Fact]
    public void level_scene_builds_and_runs()
    {
        scenes.level(1);
        Engine.Run(1);
        assert_clean_log();
        Assert.NotEmpty(all("enemy_soldier"));
    }

    [Fact]
    public void enable_false_hides_its_object_at_start()
    {
        scenes.level(1);
        // The object is looked up before the first frame, since a lookup by type skips inactive
        // objects.
        GameObject hint = find<enable_false>().gameObject;
        frames(1);
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void force_to_rigidbody_pushes_its_body_until_it_is_kinematic()
    {
        scene s = scenes.level(1);
        frames(1);
        // The wreck is spawned at the origin and must drift along positive x, then come to rest as
        // kinematic and stay put.
        GameObject wreck = Object.Instantiate(s.humvee.GetComponent<humvee_controller>().destroyed_car, Vector3.zero, Quaternion.identity);
        frames(15);
        var body = wreck.GetComponent<Rigidbody>();
        Assert.True(wreck.transform.position.x > 0);
        Engine.Run(2);
        Assert.True(body.isKinematic);
        Vector3 at = wreck.transform.position;
        frames(10);
        Assert.Equal(at, wreck.transform.position);
    }
}
