/*
 * Checks the main menu by pressing its buttons through the handler names and optional arguments
 * the menu scene wires to them. Results are read from main_menu_1's panels, PlayerPrefs, static
 * flags on GameManager1, and logged OpenURL, audio, share and ad lines, plus Engine.quit. The
 * constructor loads the scene, and start runs one frame for the menu's start-up before clearing
 * the log. Because of that, counts see only the test's own presses. Tests that preset PlayerPrefs
 * or static flags do so before start, since that first frame reads them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu's buttons, as the menu scene joins them, and the banner.</summary>
public class menu_tests : scene_test
{
    readonly scene s;
    readonly main_menu_1 menu;

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own freshly loaded menu.
    /// </summary>
    public menu_tests()
    {
        s = scenes.menu();
        menu = s.ui.GetComponent<main_menu_1>();
    }

    void start()
    {
        frames(1);
        log.Clear();
    }

    [Fact]
    public void level_is_the_button_plus_twenty_a_mission_and_the_weapon_selection_opens()
    {
        start();
        s.press("play_btn_presssed");
        Assert.True(menu.mission_selection_panel.activeSelf && !menu.main_menu_panel.activeSelf);
        Assert.All(menu.anim, a => Assert.False(a.activeSelf));
        // Opening mission 2 and pressing back returns to mission selection.
        s.press("mission_btn_pressed=2");
        s.press("back_of_level_selection_pressed");
        Assert.True(menu.mission_selection_panel.activeSelf && !menu.level_selection_panel.activeSelf);
        s.press("mission_btn_pressed=2");
        // Mission 2 with level button 3 gives level 3 + 2 × 20 = 43 and opens weapon selection.
        s.press("level_btn_pressed=3");
        Assert.Equal(43, GameManager.level_no);
        Assert.True(menu.Weapon_Selection.activeSelf && !menu.level_selection_panel.activeSelf);
        s.press("back_of_mission_pressed");
        Assert.True(menu.main_menu_panel.activeSelf && !menu.mission_selection_panel.activeSelf);
        // Each of the six presses plays one click.
        Assert.Equal(6, count("audio: click"));
    }

    [Fact]
    public void music_and_sound_toggles_are_saved_flip_the_flags_and_swap_the_sprites()
    {
        start();
        s.press("setting_btn_pressed");
        Assert.True(menu.setting_menu_panel.activeSelf);
        Image music = s.buttons["music_clicked"].GetComponent<Image>();
        Sprite on = music.sprite;
        // Each press flips both the saved "yes"/"no" and the static mute flag and swaps the
        // sprite. The second press restores the first sprite.
        s.press("music_clicked");
        Assert.Equal(("yes", true), (PlayerPrefs.GetString("Music"), GameManager1.isMusicMute));
        Assert.NotEqual(on, music.sprite);
        s.press("music_clicked");
        Assert.Equal(("no", false), (PlayerPrefs.GetString("Music"), GameManager1.isMusicMute));
        Assert.Equal(on, music.sprite);
        s.press("sound_clicked");
        Assert.Equal(("yes", true), (PlayerPrefs.GetString("Sound"), GameManager1.isSoundMute));
        s.press("back_of_setting_pressed");
        Assert.True(menu.main_menu_panel.activeSelf && !menu.setting_menu_panel.activeSelf);
        Assert.Equal(4, count("audio: click"));
    }

    [Fact]
    public void a_saved_sound_mute_holds_at_the_start_until_the_sound_button_unmutes()
    {
        // With a sound mute saved, neither the settings press nor the unmuting press clicks. Only
        // the back press after unmuting does.
        PlayerPrefs.SetString("Sound", "yes");
        start();
        s.press("setting_btn_pressed");
        s.press("sound_clicked");
        Assert.Equal(0, count("audio: click"));
        s.press("back_of_setting_pressed");
        Assert.Equal(1, count("audio: click"));
    }

    [Fact]
    public void exit_rate_shows_the_rate_prompt_until_rate_was_pressed_then_quits()
    {
        start();
        // Until rate_us_btn_pressed saves 1, exit_rate shows the rate prompt. After that, the same
        // button quits.
        s.press("exit_rate");
        Assert.True(menu.rate_us_panel.activeSelf);
        Assert.False(Engine.quit);
        s.press("rate_us_btn_pressed");
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
        s.press("exit_rate");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void yes_or_no_reopens_the_prompt_or_quits()
    {
        start();
        s.press("exit");
        // Answer 1 saves 1 and swaps the question for the rate prompt. Answer 0 saves 0 and quits.
        s.press("yes_or_no=1");
        Assert.Equal(1, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.True(menu.rate_us_panel.activeSelf && !menu.want_to_rate.activeSelf);
        Assert.False(Engine.quit);
        s.press("yes_or_no=0");
        Assert.Equal(0, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void every_link_opens_its_address_and_share_shares()
    {
        start();
        // share_game opens no address and only logs a share. The banner's own button opens
        // more_games_link1, and open_link builds the store page address from the package id.
        foreach (string press in new[] { "rate_us_btn_pressed", "more_game_pressed", "open_more_games1", "privacy", "Fb_open", "share_game" }) s.press(press);
        var banner = find<custom_banner_timer>();
        banner.more_game_pressed_1();
        banner.open_link("com.game.other");
        // Substring(8) removes the eight-character "OpenURL " prefix.
        string[] opened = log.Select(l => l.text).Where(t => t.StartsWith("OpenURL ")).Select(t => t.Substring(8)).ToArray();
        Assert.Equal(new[] { links.rate_us_link, links.more_games_link, links.more_games_link1, links.privacy_link, links.fb_link, links.more_games_link1,
            "https://play.google.com/store/apps/details?id=com.game.other" }, opened);
        Assert.Contains(log, l => l.text.StartsWith("share: "));
    }

    [Fact]
    public void store_and_nec_panels_open_once_and_close()
    {
        start();
        s.press("store_open");
        Assert.True(menu.store_penel_play.activeSelf && menu.adv_panel.activeSelf);
        // After a level button press, opening the store again leaves adv_panel hidden.
        s.press("level_btn_pressed=1");
        s.press("store_open");
        Assert.False(menu.adv_panel.activeSelf);
        s.press("simple_back_store");
        Assert.False(menu.store_penel_play.activeSelf);
        s.press("nec_open");
        Assert.True(menu.nec_panel.activeSelf);
        s.press("simple_back_nec");
        Assert.False(menu.nec_panel.activeSelf);
    }

    [Fact]
    public void ads_show_and_removing_them_is_not_paid_so_they_stay()
    {
        start();
        // remove_adds answers unpaid, so the second show_ads still shows an ad. With the log
        // cleared by start, these are the only three lines.
        s.press("show_ads");
        s.press("remove_adds");
        s.press("show_ads");
        Assert.Equal(new[] { "ad shown", "remove ads: not paid", "ad shown" }, log.Select(l => l.text));
    }

    [Fact]
    public void first_start_saves_the_defaults_and_shows_them()
    {
        // Only the coins are preset. The first frame writes every other default, and the
        // show_values texts read 50 coins, 3 air strikes and 2 medic packs in child order.
        PlayerPrefs.SetInt("total_coins", 50);
        start();
        Assert.Equal((1, 3, 2, 0, 0, 1, 1, "yes"), (PlayerPrefs.GetInt("Playing_first_time"), PlayerPrefs.GetInt("air_strike_count"), PlayerPrefs.GetInt("medic_pack_count"),
            PlayerPrefs.GetInt("tut"), PlayerPrefs.GetInt("rate_us_pressed"), PlayerPrefs.GetInt("levels_unlocked"), PlayerPrefs.GetInt("yes_no_rate_us"), PlayerPrefs.GetString("like_game")));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sen_value"));
        Assert.Equal(new[] { "50", "3", "2" }, s.ui.GetComponentsInChildren<show_values>().Select(v => v.GetComponent<Text>().text));
        Assert.True(menu.main_menu_panel.activeSelf && menu.adv_panel.activeSelf && !menu.Weapon_Selection.activeSelf);
    }

    [Fact]
    public void make_weapon_selection_opens_the_weapon_selection_once()
    {
        // The static flag opens weapon selection directly and is reset to false, so it takes
        // effect once.
        GameManager1.make_weapon_selection = true;
        start();
        Assert.True(menu.Weapon_Selection.activeSelf && !menu.main_menu_panel.activeSelf && !menu.adv_panel.activeSelf);
        Assert.False(GameManager1.make_weapon_selection);
    }

    [Fact]
    public void banner_shows_every_entry_in_turn_and_stops_when_switched_off()
    {
        // The time scale is set to 0, yet the banner still cycles below.
        Time.timeScale = 0;
        start();
        var banner = find<custom_banner_timer>();
        var shown = new List<string>();
        // Over 390 frames (30 × 13), shown records each change in the set of active entries.
        for (int i = 0; i < 30 * 13; i++)
        {
            frames(1);
            string now = string.Join(",", banner.objs.Where(o => o.activeSelf).Select(o => o.name));
            if (shown.Count == 0 || shown.Last() != now) shown.Add(now);
        }
        Assert.Equal(new[] { "banner_1", "banner_0", "banner_1", "banner_2", "banner_0" }, shown);
        // Four seconds after closing, the first entry is active, and re-enabling the banner object
        // shows the second.
        banner.close_btn_banner();
        Engine.Run(4);
        Assert.True(banner.objs[0].activeSelf);
        banner.gameObject.SetActive(true);
        Assert.True(banner.objs[1].activeSelf);
    }
}
