// The scenes of the start, as the engine's scene files would hold them: objects, tags, components,
// field values and prefabs. Data only; the game's logic is in src/. The art is blank: a clip, a
// material or a sprite is only a named object. The tests build their scenes here too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>A built scene: the object the UI's buttons call, and the prefabs it holds.</summary>
public class scene
{
    /// <summary>
    /// press looks for button methods on the MonoBehaviours of this object.
    /// </summary>
    public GameObject ui;
    /// <summary>
    /// Maps a button method name to its button object; press passes that object to any GameObject
    /// parameter of the method.
    /// </summary>
    public readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    /// <summary>
    /// Only level fills these prefab fields; menu leaves them null.
    /// </summary>
    public GameObject soldier, humvee, heli, heli_plain, golden_bullet, barrel, tower;

    /// <summary>A button press as the engine's UI makes it: `name` or `name=number`.</summary>
    public void press(string press)
    {
        // "name=3" splits into the name and "3"; a plain "name" gives a single element.
        string[] p = press.Split('=');
        // Components are tried in GetComponents order, and only the first one with a public method
        // of that name is called.
        foreach (MonoBehaviour c in ui.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethod(p[0]);
            if (m == null) continue;
            // A GameObject parameter gets the button stored under the press name. Any other
            // parameter gets the text after '=', converted: for "name=3", an int parameter
            // receives 3.
            object[] args = m.GetParameters().Select(x => x.ParameterType == typeof(GameObject) ? buttons[p[0]] : Convert.ChangeType(p[1], x.ParameterType)).ToArray();
            // An exception thrown inside the handler arrives wrapped in TargetInvocationException;
            // only the inner exception is logged, and the run goes on.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
            return;
        }
        // Reached only when no component on ui has a public method of that name.
        Debug.LogError("no button " + p[0]);
    }
}

public static class scenes
{
    /// <summary>
    /// The position is set after parenting, so the x, y, z given are world coordinates even for
    /// children. The object is activated or deactivated last, after its tag and place are set.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A blank asset that carries only its name.
    /// </summary>
    static T art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static Text text(GameObject parent, string name) => obj(name, parent).AddComponent<Text>();

    static AudioClip[] clips(params string[] names) => names.Select(art<AudioClip>).ToArray();

    /// <summary>The main menu: GameManager1, panels, settings buttons, saved values, ads, share and the banner.</summary>
    public static scene menu()
    {
        var s = new scene();
        // On Awake, GameManager1 reads the saved Music and Sound values into the mute flags that
        // sound_controller checks.
        obj("GameManager1").AddComponent<GameManager1>();
        GameObject cam = obj("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        // The click clip plays only while the sound is not muted.
        cam.AddComponent<sound_controller>().click = art<AudioClip>("click");
        obj("ads", tag: "ads_obj").AddComponent<ads_manager>();
        obj("share").AddComponent<Share>().text = "Play with me";

        // Button presses go to the public methods of main_menu_1 on this Canvas.
        s.ui = obj("Canvas");
        var menu = s.ui.AddComponent<main_menu_1>();
        menu.main_menu_panel = obj("main_menu_panel", s.ui);
        menu.main_menu_item = obj("main_menu_item", s.ui);
        // Every panel except the main panel and its item row starts inactive; Program lists
        // whichever direct children are active after the run.
        menu.mission_selection_panel = obj("mission_selection_panel", s.ui, active: false);
        menu.level_selection_panel = obj("level_selection_panel", s.ui, active: false);
        menu.setting_menu_panel = obj("setting_menu_panel", s.ui, active: false);
        menu.Weapon_Selection = obj("Weapon_Selection", s.ui, active: false);
        menu.rate_us_panel = obj("rate_us_panel", s.ui, active: false);
        menu.want_to_rate = obj("want_to_rate", menu.rate_us_panel);
        menu.adv_panel = obj("adv_panel", s.ui, active: false);
        menu.header_panel = obj("header_panel", s.ui, active: false);
        menu.store_panel = obj("store_panel", s.ui, active: false);
        menu.store_penel_play = obj("store_penel_play", s.ui, active: false);
        menu.nec_panel = obj("nec_panel", s.ui, active: false);
        menu.anim = new[] { obj("title_anim", menu.main_menu_panel), obj("soldier_anim", menu.main_menu_panel) };
        // Each counter's show method writes PlayerPrefs.GetInt(key) into the Text, so a key that
        // was never saved shows 0.
        foreach (string key in new[] { "total_coins", "air_strike_count", "medic_pack_count" })
        {
            GameObject v = obj(key, menu.main_menu_item);
            v.AddComponent<Text>();
            v.AddComponent<show_values>().key = key;
        }
        // Both settings buttons are stored under their method names, so pressing "music_clicked"
        // passes this very object to the handler.
        foreach (string button in new[] { "music_clicked", "sound_clicked" })
        {
            GameObject b = obj(button, menu.setting_menu_panel);
            var swap = b.AddComponent<sprite_swapper>();
            swap.on_sprite = art<Sprite>(button + "_on");
            swap.off_sprite = art<Sprite>(button + "_off");
            // The Image starts on the on sprite.
            b.AddComponent<Image>().sprite = swap.on_sprite;
            s.buttons[button] = b;
        }
        menu.settings_music_btn = new[] { s.buttons["music_clicked"] };
        menu.settings_sound_btn = new[] { s.buttons["sound_clicked"] };

        GameObject banner = obj("banner", s.ui);
        // The three banner children start inactive and are handed to custom_banner_timer in this
        // order.
        banner.AddComponent<custom_banner_timer>().objs = new[] { "banner_0", "banner_1", "banner_2" }.Select(b => obj(b, banner, active: false)).ToArray();
        return s;
    }

    /// <summary>
    /// A level: every object that the level scripts look up by tag, the prefabs of the enemy
    /// spawner, the rail, the HUD with the store, and the player in third and first person.
    /// </summary>
    public static scene level(int n)
    {
        // The static level number is set first, before any level component is created.
        GameManager.level_no = n;
        var s = new scene();
        obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();

        GameObject sound = obj("interactive_sound", tag: "interactive_sound");
        sound.AddComponent<AudioSource>();
        var sc = sound.AddComponent<sound_controller>();
        AudioClip[] c = clips("mission_accomplished", "mission_fail", "wave", "fire", "building_blast", "barrel_shot", "golden_shot");
        (sc.mission_accomplished, sc.generic_mission_fail, sc.wave_sound, sc.fire_sound, sc.building_blast, sc.barrel_shot, sc.golden_shot) = (c[0], c[1], c[2], c[3], c[4], c[5], c[6]);
        // play_mans_left(n) plays mans_left[n - 1], so n runs from 1 to 4.
        sc.mans_left = clips("mans_left_1", "mans_left_2", "mans_left_3", "mans_left_4");
        obj("alarm_manager", tag: "alarm_manager").AddComponent<enemy_alarm_manager>();

        var sky = obj("sky").AddComponent<env_start_meta>();
        // The skyboxes and ambient colours pair by index: day with the first colour, dusk with the
        // second.
        sky.skyboxes = new[] { art<Material>("sky_day"), art<Material>("sky_dusk") };
        sky.ambient_color = new[] { new Color(0.8f, 0.8f, 0.7f), new Color(0.6f, 0.4f, 0.3f) };
        sky.dir_light = obj("sun").AddComponent<Light>();

        // The player: third person on the rail, first person from the action point on.
        GameObject player = obj("Player", tag: "Player");
        player.AddComponent<vThirdPersonInput>();
        player.AddComponent<SmoothPlayerMovement_FN>();
        player.AddComponent<MouseLook>();
        // hide_gun deactivates this gun object.
        player.AddComponent<player_properties>().gun = obj("gun", player);
        // The first-person player is a separate object, and it starts active here. player_switcher
        // moves and activates it with switch_to_ist_person and deactivates it with
        // switch_to_3rd_person.
        GameObject first = obj("first_person", tag: "first_person");
        first.AddComponent<player_properties>().gun = obj("gun", first);
        // The first-person camera sits at height 1.6; its parent stands at the origin, so local
        // and world places match.
        obj("first_person_cam", first, 0, 1.6f, 0, "first_person_cam");

        GameObject rail = obj("heli_spawn_pos", tag: "heli_spawn_pos");
        obj("rail_1", rail, 0, 0, 6).AddComponent<speed_giver>();
        // rail_2 at z 12 is the action point, where the player leaves the rail for first-person
        // play.
        obj("rail_2", rail, 0, 0, 12).AddComponent<speed_giver>().is_action_point = true;
        // The same tagged object also holds the helicopter points. They are not parented to the
        // rail, and their world places are 40 units apart.
        rail.AddComponent<class_of_trans>().trasn = new[] { obj("heli_point_1", null, -20, 15, 60), obj("heli_point_2", null, 20, 15, 60) }.Select(p => p.transform).ToArray();

        // The HUD: GameManager, InGameGUI and the store on one object, where the buttons call.
        s.ui = obj("ingamegui", tag: "ingamegui");
        var hud = s.ui.AddComponent<InGameGUI>();
        s.ui.AddComponent<GameManager>();
        // The store, the HUD, GameManager and bullet_manager share this one object, so every HUD
        // button is found by press.
        s.ui.AddComponent<store_item_controller>().jet = Engine.Asset(obj("jet"));
        s.ui.AddComponent<bullet_manager>();
        GameObject panel = obj("ingame_panel", s.ui);
        (hud.air_strike_text, hud.medic_pack_text, hud.shield_text, hud.rocket_text) = (text(panel, "air_strike"), text(panel, "medic_pack"), text(panel, "shield"), text(panel, "rocket"));
        obj("hint", panel).AddComponent<enable_false>();
        // game_is_ended(won) activates one of these panels and deactivates the other.
        hud.level_complete_panel = obj("level_complete_panel", s.ui, active: false);
        hud.level_failed_panel = obj("level_failed_panel", s.ui, active: false);
        var breath = obj("breath", tag: "breath").AddComponent<player_switcher>();
        (breath.first_person, breath.third_person, breath.ingame_panel) = (first, player, panel);
        var effect = obj("death_effect").AddComponent<enemy_effect_controller>();
        // When enabled, curve_fadeout_image resets incrementStep to 0 and raises it to 1 over
        // duration (1 s): at 30 fps, about 0.033 a frame, or 30 frames in all.
        effect.fade_in_object = obj("fade_in", effect.gameObject, active: false);
        effect.fade_in_object.AddComponent<curve_fadeout_image>();

        // Prefabs.
        GameObject explosion = Engine.Asset(obj("explosion"));
        GameObject wreck = obj("wreck");
        wreck.AddComponent<Rigidbody>();
        wreck.AddComponent<force_to_rigidbody>();
        // The wreck is registered only after its Rigidbody and force_to_rigidbody are added.
        Engine.Asset(wreck);
        GameObject bullet = obj("bullet");
        bullet.AddComponent<enemy_bullet_mover>();
        Engine.Asset(bullet);
        GameObject rocket = obj("rocket");
        // enemy_bullet_mover moves speed × deltaTime each frame and destroys the object on
        // reaching its target. At 30 fps, a bullet (60) covers 2 units a frame and a rocket (25)
        // about 0.83.
        rocket.AddComponent<enemy_bullet_mover>().speed = 25f;
        Engine.Asset(rocket);
        s.soldier = Engine.Asset(soldier(bullet));
        s.humvee = Engine.Asset(humvee(bullet, wreck, explosion));
        s.heli = Engine.Asset(heli(bullet, rocket, true));
        s.heli_plain = Engine.Asset(heli(bullet, rocket, false));
        s.golden_bullet = Engine.Asset(golden_bullet());
        s.tower = obj("tower");
        // The tower counts as a building, and it leaves both the wreck and the explosion behind.
        var building = s.tower.AddComponent<on_barrel_explode>();
        building.is_building = true;
        building.destroy_prefab = new[] { wreck, explosion };
        Engine.Asset(s.tower);

        // The level: spawn points on env, Wave_manager on its root with an entry for each wave, the towers' places.
        GameObject root = obj("level");
        GameObject env = obj("env", root, tag: "env");
        var start = env.AddComponent<array_start_pos>();
        start.player_start_pos = obj("player_start_pos", env, 0, 0, -3).transform;
        // The index of each spawn point pairs with the same index in the wander routes and attack
        // routes built from these points below.
        start.array_enemy_pos = new[] { obj("spawn_0", env, -10, 0, 40), obj("spawn_1", env, 0, 0, 45), obj("spawn_2", env, 10, 0, 40) }.Select(p => p.transform).ToArray();
        var waves = root.AddComponent<Wave_manager>();
        // Only wave_0 holds a soldier; every wave object starts inactive.
        GameObject wave_0 = obj("wave_0", root, active: false);
        wander_soldier(wave_0);
        waves.wave = new[] { wave_0, obj("wave_1", root, active: false), obj("wave_2", root, active: false) };
        waves.tower = new[] { s.tower };
        // The one tower has three possible places.
        waves.tower_pos = new[] { obj("tower_pos_0", root, -30, 0, 70), obj("tower_pos_1", root, 0, 0, 80), obj("tower_pos_2", root, 30, 0, 70) }.Select(p => p.transform).ToArray();
        s.barrel = obj("barrel", root, 0, 0, 42);
        // The barrel leaves only the explosion behind.
        s.barrel.AddComponent<on_barrel_explode>().destroy_prefab = new[] { explosion };

        var spawner = obj("enemy_spawner", tag: "enemy_spawner").AddComponent<enemy_spawner>();
        // Each table holds 61 equal entries, so any index read from 0 to 60 gives 3, 5, 1 and 1.
        spawner.number_of_waves = Enumerable.Repeat(3, 61).ToArray();
        spawner.max_number_of_waves = Enumerable.Repeat(5, 61).ToArray();
        spawner.number_of_humvees = Enumerable.Repeat(1, 61).ToArray();
        spawner.number_of_helis = Enumerable.Repeat(1, 61).ToArray();
        (spawner.enemy_soldier_prefab, spawner.humvee_prefab, spawner.heli_prefab) = (s.soldier, s.humvee, s.heli);

        // Where the soldiers go: wander points and routes (dest_wand), firing points and attack spots (dest_pos).
        GameObject wand = obj("dest_wand", tag: "dest_wand");
        // position_distributor locks each point it hands out and frees the caller's previous
        // point, so each of these three points has at most one soldier.
        wand.AddComponent<position_distributor>().dest_pos = new[] { obj("wand_0", wand, -8, 0, 30), obj("wand_1", wand, 8, 0, 30), obj("wand_2", wand, 0, 0, 35) }.Select(p => p.transform).ToArray();
        // Wander routes use dz 0 and step 5: spawn_0 at (-10, 0, 40) gives points (-10, 0, 35) and
        // (-5, 0, 35).
        wand.AddComponent<array_class_of_trans>().class_of_trans_array = start.array_enemy_pos.Select((p, i) => route(wand, "route_" + i, p.position, 0, 5)).ToArray();
        GameObject dest = obj("dest_pos", tag: "dest_pos");
        var firing = dest.AddComponent<dest_positions>();
        // Attack routes use dz -15 and step 0, so both points coincide: spawn_1 at (0, 0, 45)
        // gives (0, 0, 30) twice.
        firing.array_class_of_trans = start.array_enemy_pos.Select((p, i) => route(dest, "attack_" + i, p.position, -15)).ToArray();
        var cover = new[] { obj("blocker_0", dest, -6, 0, 22), obj("blocker_1", dest, 6, 0, 22), obj("pillar_0", dest, -12, 0, 25), obj("pillar_1", dest, 12, 0, 25) };
        foreach (GameObject p in cover)
        {
            var t = p.AddComponent<target_properties>();
            // The name prefix decides the kind of cover, and each cover point gets one next place
            // at half its x and z 18. blocker_0 at (-6, 0, 22) gives (-3, 0, 18); pillar_1 at (12,
            // 0, 25) gives (6, 0, 18).
            t.is_blocker = p.name.StartsWith("blocker");
            t.is_pillar = !t.is_blocker;
            t.pillar_next_pos = new[] { obj(p.name + "_next", p, p.transform.position.x / 2, 0, 18).transform };
        }
        firing.dest_pos = cover.Select(p => p.transform).ToArray();

        // The humvees' start points with their paths, and their end points.
        var humvee_start = obj("humvee_spawn_pos", tag: "humvee_spawn_pos").AddComponent<class_of_trans>();
        var humvee_end = obj("humvee_end_pos", tag: "humvee_end_pos").AddComponent<class_of_trans>();
        humvee_start.trasn = new[] { obj("humvee_start_0", humvee_start.gameObject, -40, 0, 50), obj("humvee_start_1", humvee_start.gameObject, 40, 0, 50) }.Select(p => p.transform).ToArray();
        humvee_end.trasn = new[] { obj("humvee_end_0", humvee_end.gameObject, -10, 0, 30), obj("humvee_end_1", humvee_end.gameObject, 10, 0, 30) }.Select(p => p.transform).ToArray();
        // Each start point gets an inactive path from itself to the end point with the same index:
        // start_1 at (40, 0, 50) runs to end_1 at (10, 0, 30). Both lists must therefore be the
        // same length.
        humvee_start.trans_path = humvee_start.trasn.Select((p, i) =>
        {
            GameObject path = obj("humvee_path_" + i, active: false);
            path.AddComponent<CameraPathAnimator>().points = new[] { p, humvee_end.trasn[i] };
            return path;
        }).ToArray();
        return s;
    }

    /// <summary>
    /// Builds two points: z moves by dz minus step, and the second point is also shifted step units
    /// along x.
    /// </summary>
    static class_of_trans route(GameObject parent, string name, Vector3 from, float dz, float step = 0)
    {
        GameObject r = obj(name, parent);
        var points = r.AddComponent<class_of_trans>();
        points.trasn = new[] { obj(name + "_a", r, from.x, 0, from.z + dz - step), obj(name + "_b", r, from.x + step, 0, from.z + dz - step) }.Select(p => p.transform).ToArray();
        return points;
    }

    /// <summary>
    /// enemy_damage finds the model's Animator through GetComponentInChildren. On death it sets
    /// "dead" and disables the enemy_movement2 patrol.
    /// </summary>
    static GameObject soldier(GameObject bullet)
    {
        GameObject s = obj("soldier", tag: "enemy_soldier");
        s.AddComponent<NavMeshAgent>();
        GameObject model = obj("model", s);
        Animator anim = model.AddComponent<Animator>();
        model.AddComponent<Animation>();
        var patrol = s.AddComponent<enemy_movement2>();
        patrol.anim_controller = anim;
        var attack = s.AddComponent<enemy_attacking_1>();
        (attack.anim_controller, attack.bullet_prefab, attack.enabled) = (anim, bullet, false);
        // The soldier stands at the origin, so these world places act as offsets within the
        // prefab.
        attack.bullet_fire_pos = obj("fire_pos", s, 0, 1.5f, 0.5f).transform;
        attack.muzzle = obj("muzzle", s, 0, 1.5f, 0.6f, active: false).transform;
        s.AddComponent<enemy_damage>();
        s.AddComponent<enemy_properties>();
        s.AddComponent<humvee_enemy_move>();
        return s;
    }

    static GameObject wander_soldier(GameObject parent)
    {
        // The wanderer stands inside wave_0, so it is active only once that wave object is
        // switched on.
        GameObject s = obj("wander_soldier", parent, 0, 0, 30, "enemy_soldier");
        s.AddComponent<NavMeshAgent>().speed = 12f;
        obj("model", s).AddComponent<Animator>();
        s.AddComponent<enemy_movement1>();
        s.AddComponent<enemy_damage>();
        return s;
    }

    static enemy_weapon_controller weapon(GameObject parent, GameObject bullet)
    {
        GameObject g = obj("weapon", parent, 0, 2, 0);
        var w = g.AddComponent<enemy_weapon_controller>();
        (w.bullet_prefab, w.min_distance, w.fire_rate) = (bullet, 30f, 0.2f);
        w.bullet_pos = new[] { obj("bullet_pos", g, 0, 0, 1).transform };
        w.muzzle = obj("muzzle", g, 0, 0, 1.2f, active: false);
        return w;
    }

    static GameObject humvee(GameObject bullet, GameObject wreck, GameObject explosion)
    {
        GameObject h = obj("humvee", tag: "Enemy");
        var car = h.AddComponent<humvee_controller>();
        (car.destroyed_car, car.air_strike_explosion) = (wreck, explosion);
        car.weapon = weapon(h, bullet).gameObject;
        car.doors = new[] { obj("door_left", h, -1, 1, 0), obj("door_right", h, 1, 1, 0) }.Select(d => d.AddComponent<Animator>()).ToArray();
        // Each wheel turns 360° a second about its local x axis until stop_rotation: at 30 fps,
        // 12° a frame.
        foreach (string wheel in new[] { "wheel_0", "wheel_1", "wheel_2", "wheel_3" }) obj(wheel, h).AddComponent<rotating_part>();
        var points = h.AddComponent<class_of_trans>();
        // Two wait points and two move points, placed beside and behind the humvee at the origin.
        points.trasn = new[] { obj("wait_0", h, -2, 0, 0), obj("wait_1", h, 2, 0, 0) }.Select(p => p.transform).ToArray();
        points.enemy_move = new[] { obj("move_0", h, -4, 0, -6), obj("move_1", h, 4, 0, -6) }.Select(p => p.transform).ToArray();
        return h;
    }

    /// <summary>A helicopter rig: the body, tagged Enemy, with a gunner; with_weapon gives heli_controller_1 and a rocket gun.</summary>
    static GameObject heli(GameObject bullet, GameObject rocket, bool with_weapon)
    {
        GameObject rig = obj(with_weapon ? "heli" : "heli_plain");
        rig.AddComponent<enemy_properties>();
        // The body is tagged Enemy and the gunner enemy_soldier, so Program lists both; a dead
        // gunner is retagged dead_soldier and drops out of that list.
        GameObject body = obj("body", rig, tag: "Enemy");
        GameObject gunner = obj("gunner", body, tag: "enemy_soldier");
        gunner.AddComponent<enemy_damage>();
        // Without a weapon, the body gets heli_controller instead of heli_controller_1.
        if (!with_weapon)
        {
            body.AddComponent<heli_controller>().enemy_in_tower = new[] { gunner };
            return rig;
        }
        var h = body.AddComponent<heli_controller_1>();
        h.enemy_in_tower = new[] { gunner };
        var w = weapon(body, bullet);
        (w.has_rocket, w.rocket_prefab) = (true, rocket);
        h.weapon = w.gameObject;
        h.wandering_points_to_destroy = obj("heli_points", rig);
        return rig;
    }

    static GameObject golden_bullet()
    {
        GameObject g = obj("golden_bullet");
        g.AddComponent<AudioSource>();
        var sc = g.AddComponent<sound_controller>();
        (sc.fire_sound, sc.moving_sound, sc.hit_sound) = (art<AudioClip>("golden_fire"), art<AudioClip>("golden_moving"), art<AudioClip>("golden_hit"));
        var starter = g.AddComponent<golden_bullet_starter>();
        starter.barrel_obj = obj("barrel", g);
        starter.muzzle = obj("muzzle", g, 0, 0, 0.5f, active: false);
        (starter.start, starter.end) = (obj("start", g).transform, obj("end", g, 0, 0, 1).transform);
        GameObject cam = obj("golden_cam", g, 0, 0.5f, -2);
        // The camera clip is 2.9 s long and is added under its own name, cam_anim1.
        cam.AddComponent<Animation>().AddClip(new AnimationClip { name = "cam_anim1", length = 2.9f }, "cam_anim1");
        // On Start, golden_cam_controller records this camera's pose; after start_backing, it
        // moves back there at 20 units a second and then restores the rotation.
        cam.AddComponent<golden_cam_controller>();
        g.AddComponent<golden_effect_controller>().cam_object = cam;
        g.AddComponent<curve_fadeout_image>();
        return g;
    }
}
