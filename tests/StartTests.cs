/*
 * Checks the Start scene through commands run by the Play base: first-launch seeding, the intro
 * and menu panels, map and room selection, checkpoint resumes, the shop and its chest timer,
 * stamina changes, music tracks and the ending. Each test seeds PlayerPrefs with Set or Open_Menu
 * before the scene loads. It then asserts on saved values, UI text, active objects, the active
 * scene name and lines printed to Log. The rules section calls ManagerStart, ShopCanvas, UnityAds
 * and MusicManager methods directly with edge-case inputs.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : Play
{
    const string Store = "https://play.google.com/store/apps/details?id=com.platformer.runner";

    static string Scene => SceneManager.GetActiveScene().name;
    static MusicManager Music => MusicManager.Instance;

    /// <summary>
    /// Counts literal occurrences of line in everything printed so far. Regex.Escape stops brackets
    /// and dots from being read as pattern syntax, so a "[url] ..." line is matched verbatim.
    /// </summary>
    int Count(string line) => Regex.Matches(Log.ToString(), Regex.Escape(line)).Count;

    void Open_Menu(params string[] prefs)
    {
        // prefs holds key and value in turn, so Open_Menu("A", "1", "B", "2") saves A=1 and B=2
        // before the start scene loads. An odd count throws when i + 1 runs past the end, and a
        // non-numeric value throws in int.Parse.
        for (int i = 0; i < prefs.Length; i += 2) Set(prefs[i], int.Parse(prefs[i + 1]));
        Start_Seen();
        Do("tap btn_Menu", "wait 3");
    }

    [Fact]
    public void First_launch_seeds_saved_data_and_shows_350_stamina()
    {
        Do("load Start");
        Assert.Equal(1, Pref("UnlockLevel"));
        Assert.Equal(350, Pref("Stamina"));
        Assert.Equal(99999999, Pref("TimeRoom12"));
        Assert.Equal(1, Pref("CheckPoint12"));
        Assert.Equal("350", Text("text_Stamina_Start"));
    }

    [Fact]
    public void Reset_flag_wipes_saved_data_then_seeds_defaults_with_today_as_Day()
    {
        Set("Stamina", 5);
        Set("UnlockLevel", 9);
        Set("Day", 400);
        // The flag is set before loading so the load sees it. The earlier values (Stamina 5,
        // UnlockLevel 9, Day 400) must give way to 350, 1 and today's DayOfYear.
        Scenes.Data.reset = true;
        Do("load Start");
        Assert.Equal(350, Pref("Stamina"));
        Assert.Equal(1, Pref("UnlockLevel"));
        Assert.Equal(DateTime.Now.DayOfYear, Pref("Day"));
        Assert.Equal("350", Text("text_Stamina_Start"));
    }

    [Fact]
    public void Tapping_menu_first_time_shows_intro_then_saves_Tutorial_First()
    {
        Do("load Start", "tap btn_Menu", "wait 1.2");
        Assert.Contains("[sound] btn_Play_Start", Log.ToString());
        Assert.True(Active("obj_Panel_Intro"));
        Assert.True(Active("obj_Panel_Menu_Select"));
        Assert.False(Active("obj_Panel_Start"));
        // Tutorial_First is still 0 at 1.2 seconds. It becomes 1 only after a further 5 seconds,
        // once the intro panel has closed.
        Assert.Equal(0, Pref("Tutorial_First"));
        Do("wait 5");
        Assert.Equal(1, Pref("Tutorial_First"));
        Assert.False(Active("obj_Panel_Intro"));
        Assert.True(Music.bg_Intro.isPlaying);
    }

    [Fact]
    public void Back_from_menu_fades_to_start_panel_stops_menu_track_and_start_works_again()
    {
        // Music_Intro 1 with no end flag selects bg_Menu, as in the music-flag theory below.
        Open_Menu("Music_Intro", "1");
        Assert.True(Music.bg_Menu.isPlaying);
        Do("tap btn_Back_Menu_Select", "wait 2");
        Assert.True(Active("obj_Panel_Start"));
        Assert.False(Active("obj_Panel_Menu_Select"));
        Assert.False(Music.bg_Menu.isPlaying);
        Do("tap btn_Menu", "wait 3");
        Assert.True(Active("obj_Panel_Menu_Select"));
        Assert.True(Music.bg_Menu.isPlaying);
    }

    [Fact]
    public void Picking_a_map_moves_the_single_marker_and_saves_IndexSence_unless_locked()
    {
        Open_Menu("First_Unlock5", "2");
        Assert.False(Active("obj_Lock2"));
        Assert.True(Active("obj_Lock3"));
        Do("tap btn2");
        // With First_Unlock5 = 2, map 2 is open and map 3 locked. Tapping map 2 saves IndexSence
        // 6, and tapping locked map 3 keeps 6 and leaves the marker on map 2. Map 1 saves 5.
        Assert.Equal(6, Pref("IndexSence"));
        Do("tap btn3");
        Assert.Equal(6, Pref("IndexSence"));
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(1, 4).Select(i => Active($"btn{i}/selected{i}")));
        Do("tap btn1");
        Assert.Equal(5, Pref("IndexSence"));
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(1, 4).Select(i => Active($"btn{i}/selected{i}")));
    }

    [Fact]
    public void Room_list_labels_rooms_shows_won_times_and_stars_and_plays_a_room()
    {
        Open_Menu("UnlockLevel", "3", "First_Unlock2", "1", "Second2", "12", "MiniSecond2", "34", "Star2", "2");
        Assert.Equal("ROOM 1", Text("Room1/info/text_Room"));
        Assert.Equal("ROOM 12", Text("Room12/info/text_Room"));
        Assert.False(Active("Room1/info/time"));
        Assert.Equal("12", Text("Room2/info/time/text_Second"));
        Assert.Equal("34", Text("Room2/info/time/text_MiniSecond"));
        // Star2 = 2 is expected to light star0 and star2, not the first two stars.
        Assert.Equal(new[] { true, false, true, false }, Enumerable.Range(0, 4).Select(k => Active("Room2/info/time/stars/star" + k)));
        // A room tap saves its number as IndexSence and passes through FadeMenu; Map3 loads about
        // a second later.
        Do("tap Room3", "wait 0.1");
        Assert.Equal(3, Pref("IndexSence"));
        Assert.Equal("FadeMenu", Scene);
        Do("wait 1");
        Assert.Equal("Map3", Scene);
    }

    [Fact]
    public void Play_without_checkpoint_stops_menu_track_clears_saved_time_and_loads_the_map()
    {
        // Without a CheckPoint4 value, play goes straight to the map. It zeroes Second_Save4 and
        // MiniSecond_Save4 and spawns the player near x = 0.
        Open_Menu("IndexSence", "4", "Second_Save4", "7", "MiniSecond_Save4", "9");
        // No music flags are set, so the menu plays bg_Intro, as in the theory case with all flags
        // 0.
        Assert.True(Music.bg_Intro.isPlaying);
        Do("tap btn_PlayMenu");
        Assert.False(Music.bg_Intro.isPlaying);
        Assert.Equal(0, Pref("Second_Save4"));
        Assert.Equal(0, Pref("MiniSecond_Save4"));
        Assert.Equal("FadeMenu", Scene);
        Do("wait 1");
        Assert.Equal("Map4", Scene);
        Assert.Equal(0f, Find("Player").transform.position.x, 1);
    }

    [Fact]
    public void Checkpoint_Ok_with_video_ready_plays_it_and_resumes_at_the_checkpoint()
    {
        // CheckPoint3 = 2 makes play open the checkpoint panel. With ads on, the video option
        // shows, and accepting it keeps stamina at 100 and puts the player near x = 46.
        Open_Menu("IndexSence", "3", "CheckPoint3", "2", "Stamina", "100");
        Do("ads on", "tap btn_PlayMenu");
        Assert.True(Active("pannel_Last_Check_Point"));
        Assert.True(Active("obj_Video"));
        Do("tap btn_CheckPoin_Ok", "wait 1");
        Assert.Contains("[ad] video", Log.ToString());
        Assert.Equal("Map3", Scene);
        Assert.Equal(100, Pref("Stamina"));
        Assert.Equal(46f, Find("Player").transform.position.x, 1);
    }

    [Theory]
    [InlineData(20, 0, "FadeMenu")]
    [InlineData(19, 19, "Start")]
    public void Checkpoint_Ok_without_video_costs_20_stamina_or_opens_the_shop(int stamina, int left, string scene)
    {
        // With ads off, resuming costs 20 stamina. 20 leaves 0 and loads FadeMenu, while 19 is too
        // little, so the game stays on Start with 19 and opens the shop. Either way CheckPoint3
        // stays 2.
        Open_Menu("IndexSence", "3", "CheckPoint3", "2", "Stamina", stamina.ToString());
        Do("ads off", "tap btn_PlayMenu");
        Assert.True(Active("obj_Stamina"));
        Do("tap btn_CheckPoin_Ok");
        Assert.Equal(left, Pref("Stamina"));
        Assert.Equal(scene, Scene);
        if (scene == "Start") Assert.True(Active("obj_Panel_Shop"));
        Assert.Equal(2, Pref("CheckPoint3"));
    }

    [Fact]
    public void Checkpoint_Exit_clears_checkpoint_and_time_and_starts_from_the_beginning()
    {
        // Exit resets CheckPoint3 to 1 and Second_Save3 to 0 before the map loads, so the player
        // starts near x = 0 instead of at the checkpoint.
        Open_Menu("IndexSence", "3", "CheckPoint3", "3", "Second_Save3", "40");
        Do("tap btn_PlayMenu", "tap btn_CheckPoin_Exit");
        Assert.Equal(1, Pref("CheckPoint3"));
        Assert.Equal(0, Pref("Second_Save3"));
        Do("wait 1");
        Assert.Equal("Map3", Scene);
        Assert.Equal(0f, Find("Player").transform.position.x, 1);
    }

    [Fact]
    public void Shop_opens_from_start_and_menu_showing_the_stamina_balance()
    {
        Set("Stamina", 123);
        Start_Seen();
        Do("tap btn_Shop");
        Assert.True(Active("obj_Panel_Shop"));
        Assert.Equal("123", Text("text_Stanima_Shop"));
        Do("tap btn_Close_Shop", "tap btn_Menu", "wait 3");
        // Stamina changes after the scene is loaded, so the shop label must be reread from saved
        // data each time the shop opens.
        Set("Stamina", 77);
        Do("tap btn_Shop_Info");
        Assert.True(Active("obj_Panel_Shop"));
        Assert.Equal("77", Text("text_Stanima_Shop"));
    }

    [Fact]
    public void Chest_counts_down_from_30_minutes_videos_take_6_minutes_then_Get_adds_200_once()
    {
        Set("Stamina", 20);
        Start_Seen();
        Do("tap btn_Shop", "wait 0.1");
        // The first reading may already have ticked past 30:00, so any 29:5x is accepted.
        Assert.Matches("^(30:00|29:5\\d)$", Text("chestTimer"));
        for (int i = 0; i < 4; i++)
        {
            // Each round waits 2.2 seconds, then a video takes 6 minutes off. The timer reads
            // 23:5x, 17:5x, 11:5x, then 5:5x, and the fifth video drives it below zero, to Ready!.
            Do("wait 2.2", "tap btn_WatchVideo6M", "wait 0.1");
            Assert.StartsWith((29 - 6 * (i + 1)) + ":5", Text("chestTimer"));
        }
        Do("wait 2.2", "tap btn_WatchVideo6M", "wait 0.1");
        Assert.Equal("Ready!", Text("chestTimer"));
        // Get is tapped twice but pays once: 20 becomes 220.
        Do("tap btn_Get", "tap btn_Get");
        Assert.Equal(220, Pref("Stamina"));
        Assert.Equal("220", Text("text_Stanima_Shop"));
    }

    [Fact]
    public void Total_time_shows_whole_seconds_of_the_12_best_times_once_room_12_is_won()
    {
        // Twelve rooms at 10 and 30 are expected to total 126, which equals 12 × 10 plus 12 × 30 /
        // 60. First_Unlock12 = 1 is what makes the label appear.
        for (int n = 1; n <= 12; n++) { Set("Second" + n, 10); Set("MiniSecond" + n, 30); }
        Open_Menu("First_Unlock12", "1");
        Assert.True(Active("text_All_Room"));
        Assert.Equal("126", Text("text_All_Room"));
    }

    [Fact]
    public void Leaderboard_share_and_rating_buttons_reach_the_services()
    {
        Start_Seen();
        Do("tap btn_LeaderBroad", "tap btn_Facebook", "tap btn_Rating_Start");
        Assert.Contains("[leaderboard]", Log.ToString());
        Assert.Contains("[share] " + Store, Log.ToString());
        // The start-screen rating button prints one url line and the menu one a second, both to
        // the same store page as the share line.
        Assert.Equal(1, Count("[url] " + Store));
        Do("tap btn_Menu", "wait 3", "tap btn_Rating_Menu");
        Assert.Equal(2, Count("[url] " + Store));
    }

    [Fact]
    public void Ending_after_room_12_types_the_lines_with_the_death_count_and_saves_Tutorial_5()
    {
        // EndWin 1 opens the menu on the ending and is cleared to 0 at once; AmountDie 37 is
        // written into the first line.
        Open_Menu("EndWin", "1", "AmountDie", "37");
        Assert.True(Active("obj_Panel_Menu"));
        Assert.Equal(0, Pref("EndWin"));
        Assert.Equal("You have died 37 times but you still", Text("text_99_Normal"));
        Assert.False(Active("btn_Back_Menu"));
        bool slow = false;
        // Polls in 0.02 second steps, at most 1000 times, until text0 starts typing, noting
        // whether timeScale dropped below 1 on the way.
        for (int i = 0; i < 1000 && Text("text0").Length == 0; i++) { Do("wait 0.02"); slow |= Time.timeScale < 1; }
        Assert.True(slow);
        Assert.InRange(Text("text0").Length, 1, 5);
        Assert.True(Active("Eff1_1"));
        // After 75 seconds every line is typed, Tutorial is 5, the back and play buttons show and
        // timeScale is back at 1.
        Do("wait 75");
        Assert.Equal("You have died 37 times but you still", Text("text99"));
        Assert.Equal("YOU ARE DESCENDANTS OF THE SUN", Text("text9"));
        Assert.Equal(5, Pref("Tutorial"));
        Assert.True(Active("btn_Back_Menu"));
        Assert.True(Active("obj_Panel_Menu/btn_PlayMenu"));
        Assert.Equal(1f, Time.timeScale);
        foreach (var s in new[] { "explosion_Binh", "explosion_Binh_End", "bg_EndGame", "explosion_Electric" })
            Assert.Contains("[sound] " + s, Log.ToString());
        Do("tap btn_Back_Menu", "wait 2");
        Assert.True(Active("obj_Panel_Start"));
    }

    [Fact]
    public void Intro_clock_button_unlocks_the_intro_play_button_which_then_plays()
    {
        // The intro's play button first stays on Start behind obj_LockPlayMenu. btnClock removes
        // that lock, so the second tap loads Map1.
        Do("load Start", "tap btn_Menu", "wait 1.2", "tap btnPlayTutorial", "wait 0.1");
        Assert.Equal("Start", Scene);
        Assert.True(Active("obj_LockPlayMenu"));
        Do("tap btnClock");
        Assert.False(Active("obj_LockPlayMenu"));
        Do("tap btnPlayTutorial", "wait 1");
        Assert.Equal("Map1", Scene);
    }

    [Fact]
    public void One_music_manager_follows_saved_volumes_and_start_track_begins_after_the_button()
    {
        // Music 0 and Sound 1 are expected to give bg_Start volume 0 and btn_Appear 0.8. bg_Start
        // begins between 0.8 and 1.0 seconds after load.
        Set("Music", 0);
        Set("Sound", 1);
        Do("load Start", "wait 0.8");
        Assert.False(Music.bg_Start.isPlaying);
        Do("wait 0.2");
        Assert.True(Music.bg_Start.isPlaying);
        Assert.Equal(0f, Music.bg_Start.volume);
        Assert.Equal(0.8f, Music.btn_Appear.volume);
        var first = Music;
        Enter_Level(1);
        // Entering a level must keep the same MusicManager instance, with exactly one such
        // component among StandIn.Objects.
        Assert.Same(first, Music);
        Assert.Single(StandIn.Objects, g => g.GetComponent<MusicManager>() != null);
    }

    // ---- rules ----

    [Theory]
    [InlineData(1, 0)]
    [InlineData(12, 11)]
    [InlineData(13, 11)]
    public void Menu_opens_on_the_page_of_the_highest_unlocked_room(int unlock, int page)
    {
        // The starting page is UnlockLevel minus one, capped at 11: 1 gives 0, 12 gives 11 and 13
        // also gives 11.
        Open_Menu("UnlockLevel", unlock.ToString());
        Assert.Equal(page, Get<ScrollSnapRect>("scrollSnapRect").startingPage);
    }

    [Theory]
    [InlineData(0, 0, 0, "bg_Intro")]
    [InlineData(1, 1, 0, "bg_Intro")]
    [InlineData(1, 2, 1, "bg_EndGame")]
    [InlineData(1, 0, 0, "bg_Menu")]
    public void Menu_track_follows_the_music_flags_and_stops_when_a_room_starts(int intro, int end, int thank, string track)
    {
        // All flags 0 or intro 1 with end 1 gives bg_Intro, end 2 with thank 1 gives bg_EndGame,
        // and intro 1 alone gives bg_Menu. In every case play stops the track.
        Open_Menu("Music_Intro", intro.ToString(), "Music_End", end.ToString(), "Music_Thank", thank.ToString());
        Assert.True(Get<AudioSource>(track).isPlaying);
        Do("tap btn_PlayMenu");
        Assert.False(Get<AudioSource>(track).isPlaying);
    }

    [Theory]
    [InlineData(2, 31)]
    [InlineData(3, 28)]
    [InlineData(4, 31)]
    [InlineData(5, 30)]
    [InlineData(6, 31)]
    [InlineData(7, 30)]
    [InlineData(8, 31)]
    [InlineData(9, 31)]
    [InlineData(10, 30)]
    [InlineData(11, 31)]
    [InlineData(12, 30)]
    public void CalculateDay_first_of_each_month_follows_last_day_of_previous(int month, int lastOfPrevious)
    {
        Do("load Start");
        var ms = ManagerStart.Instance;
        // 2023 is not a leap year, so 1 March must follow 28 February: days 59 and 60. The result
        // must be continuous across each month boundary and match DateTime.DayOfYear.
        Assert.Equal(ms.CalculateDay(lastOfPrevious, month - 1, 2023) + 1, ms.CalculateDay(1, month, 2023));
        Assert.Equal(new DateTime(2023, month, 1).DayOfYear, ms.CalculateDay(1, month, 2023));
    }

    [Theory]
    [InlineData(28, 2, 2024)]
    [InlineData(29, 2, 2024)]
    [InlineData(1, 3, 2024)]
    [InlineData(31, 12, 2024)]
    [InlineData(1, 3, 2023)]
    [InlineData(31, 12, 2023)]
    public void CalculateDay_counts_the_leap_day_only_from_March_in_leap_years(int day, int month, int year)
    {
        Do("load Start");
        // In leap year 2024, 29 February is day 60, 1 March day 61 and 31 December day 366; in
        // 2023, 1 March is day 60 and 31 December day 365.
        Assert.Equal(new DateTime(year, month, day).DayOfYear, ManagerStart.Instance.CalculateDay(day, month, year));
    }

    [Theory]
    [InlineData(1, 130)]
    [InlineData(2, 70)]
    [InlineData(0, 100)]
    public void Set_Stamina_adds_subtracts_or_only_refreshes_the_label(int type, int expected)
    {
        Set("Stamina", 100);
        Start_Seen();
        Do("tap btn_Shop");
        // Type 1 adds 30, type 2 subtracts 30, and type 0 keeps 100 and only rewrites the label.
        ManagerStart.Instance.Set_Stamina(type, 30);
        Assert.Equal(expected, Pref("Stamina"));
        Assert.Equal(expected.ToString(), Text("text_Stamina_Start"));
        ShopCanvas.Instance.Set_Stamina(type, 30);
        // The ShopCanvas call applies the same change again, so the saved value moves twice: 160,
        // 40 or 100.
        Assert.Equal(100 + 2 * (expected - 100), Pref("Stamina"));
        Assert.Equal(Pref("Stamina").ToString(), Text("text_Stanima_Shop"));
    }

    [Theory]
    [InlineData(65.95, "1:05")]
    [InlineData(605.95, "10:05")]
    [InlineData(9.95, "0:09")]
    [InlineData(-1, "Ready!")]
    public void Chest_shows_time_left_as_m_ss_and_Ready_when_it_runs_out(double secondsLeft, string text)
    {
        Set("Stamina", 100);
        Set("FistChest", 1);
        PlayerPrefs.SetString("TimeChestCurrent", "1800000");
        // LastChestOpenGift is backdated by 1800 - secondsLeft seconds, leaving secondsLeft on the
        // countdown. After the 0.1 second wait, 65.95 still shows 1:05 because seconds are cut,
        // not rounded, and -1 has already run out.
        PlayerPrefs.SetString("LastChestOpenGift", (DateTime.Now.Ticks - TimeSpan.FromSeconds(1800 - secondsLeft).Ticks).ToString());
        Start_Seen();
        Do("tap btn_Shop", "wait 0.1");
        Assert.Equal(text, Text("chestTimer"));
        Do("tap btn_Get");
        // Get pays 200 only when the timer reads Ready!, taking 100 to 300.
        Assert.Equal(text == "Ready!" ? 300 : 100, Pref("Stamina"));
    }

    [Theory]
    [InlineData(25, 1)]
    [InlineData(26, 0)]
    public void Chest_timer_starts_by_itself_at_25_stamina_or_less(int stamina, int started)
    {
        Set("Stamina", stamina);
        Start_Seen();
        Do("tap btn_Shop", "wait 0.1");
        // 25 or less starts the countdown on its own and sets FistChest to 1; 26 leaves the chest
        // idle with FistChest 0.
        Assert.Equal(started, Pref("FistChest"));
        Assert.Equal(started == 1, Regex.IsMatch(Text("chestTimer"), @"^\d+:\d\d$"));
        // Tapping the idle chest starts the countdown; a second tap does not restart it.
        Do("tap lockIg", "wait 0.1");
        string opened = PlayerPrefs.GetString("LastChestOpenGift");
        Assert.Matches(@"^\d+:\d\d$", Text("chestTimer"));
        Do("tap lockIg", "wait 0.1");
        Assert.Equal(opened, PlayerPrefs.GetString("LastChestOpenGift"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(6)]
    [InlineData(12)]
    public void Rooms_above_UnlockLevel_are_red_and_ignore_taps(int unlock)
    {
        // IndexSence starts at 0 so a tap on a locked room visibly changes nothing. Locked rooms
        // are recognised by a green channel below 0.1.
        Open_Menu("UnlockLevel", unlock.ToString(), "IndexSence", "0");
        for (int n = 1; n <= 12; n++)
            Assert.Equal(n > unlock, Get<Image>("Room" + n).color.g < 0.1f);
        // At 12 no room is locked, so only the unlocked tap is checked.
        if (unlock < 12)
        {
            Do("tap Room" + (unlock + 1), "wait 0.1");
            Assert.Equal(0, Pref("IndexSence"));
            Assert.Equal("Start", Scene);
        }
        Do("tap Room" + unlock, "wait 0.1");
        Assert.Equal(unlock, Pref("IndexSence"));
        Assert.Equal("FadeMenu", Scene);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Video_rewards_by_type_only_when_it_finishes(bool fill)
    {
        Set("Stamina", 20);
        Set("IndexSence", 1);
        Start_Seen();
        Do("tap btn_Shop", fill ? "ads on" : "ads off");
        UnityAds.Instance.ShowUnityADS(1);
        // Type 1 with a filled ad is expected to lower TimeChestCurrent from 1800000 to 1440000;
        // without fill it stays.
        Assert.Equal(fill ? "1440000" : "1800000", PlayerPrefs.GetString("TimeChestCurrent"));
        UnityAds.Instance.ShowUnityADS(3);
        Do("wait 0.1");
        // Type 3 leads to FadeMenu only when the ad ran.
        Assert.Equal(fill ? "FadeMenu" : "Start", Scene);
        Do("wait 1", "load Map1");
        Set("Stamina", 0);
        UnityAds.Instance.ShowUnityADS(4); // +5 stamina, spent at once on the revival
        Assert.Equal(fill ? 1 : 0, Pref("Revival"));
    }

    [Fact]
    public void Deaths_play_all_four_death_clips_before_any_repeats()
    {
        Do("load Start");
        for (int round = 0; round < 3; round++)
        {
            // Only text written after this point is searched, so each round of four deaths must
            // play die1 to die4 once each, in any order.
            int before = Log.ToString().Length;
            for (int i = 0; i < 4; i++) MusicManager.Instance.Die(1);
            var clips = Regex.Matches(Log.ToString().Substring(before), @"\[sound\] (die\d)").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(new[] { "die1", "die2", "die3", "die4" }, clips.OrderBy(c => c));
        }
    }
}
