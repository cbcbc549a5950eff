/*
 * Plays levels end to end through the Play base class. Each test seeds saved preferences with Set,
 * calls Enter_Level, and feeds Do a script of key presses, touches, taps and waits. It then checks
 * scene objects, saved values read back with Pref, on-screen texts and lines written to Log. A
 * mark taken from the log's StringBuilder length lets a test inspect only output written after
 * that point. Several tests set state on, or call rules of, singletons such as Clock,
 * ManagerCanvas, ManagerMaths and Clock_Admob directly. Travel steps host frames one at a time to
 * measure motion.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Evaluated on every access, so no Transform is held across a reload or scene change.
    /// </summary>
    Transform Player_T { get { return Find("Player").transform; } }
    Clock Clock { get { return ManagerCanvas.Instance.clock; } }
    string Scene { get { return SceneManager.GetActiveScene().name; } }
    /// <summary>
    /// The x of the renderer's second point is read as the beam length. Turret and laser tests
    /// treat 0 as no beam drawn.
    /// </summary>
    float Beam(string name) { return Get<LineRenderer>(name).GetPosition(1).x; }
    /// <summary>
    /// mark is an earlier log length, so only text appended after it is returned.
    /// </summary>
    string Since(int mark) { return Log.ToString().Substring(mark); }

    /// <summary>
    /// y is always set to 1, the standing height that the landing and restart checks compare
    /// against.
    /// </summary>
    void Teleport(float x) { Player_T.position = new Vector3(x, 1, 0); }

    /// <summary>
    /// Holding right for 0.5 s from x 5 runs the player into spikes; the death test expects the
    /// ragdoll between x 5.5 and 8.5.
    /// </summary>
    void Die_On_Spikes()
    {
        Teleport(5);
        Do("key RightArrow", "wait 0.5", "key RightArrow up");
    }

    /// <summary>
    /// Sums the distance of every frame instead of end minus start, so motion that turns back still
    /// counts in full. The frame count is seconds / Host.Step, rounded.
    /// </summary>
    float Travel(string name, float seconds)
    {
        var t = Find(name).transform;
        float d = 0;
        for (int i = 0; i < (int)System.Math.Round(seconds / Host.Step); i++)
        {
            var last = t.position;
            host.Frames(1);
            d += (t.position - last).magnitude;
        }
        return d;
    }

    [Fact]
    public void Level_start_places_player_and_camera_on_the_saved_checkpoint_and_resumes_clock_and_track()
    {
        Set("UnlockLevel", 6);
        Set("CheckPoint6", 2);
        Set("Second_Save6", 7);
        Start_Seen();
        // Checkpoint confirmation loads Map6 and starts the level at the saved checkpoint 2.
        Do("tap btn_Menu", "wait 3", "tap Room6", "tap btn_CheckPoin_Ok", "wait 2");
        Assert.Equal("Map6", Scene);
        Assert.Equal(new Vector3(46, 1, 0), Player_T.position);
        Assert.Equal(46, Find("Main Camera").transform.position.x, 1);
        Assert.Equal("8", Text("text_second")); // 7 resumed, then one second (61 ticks) in the level
        Assert.True(MusicManager.Instance.bg_GamePlay2.isPlaying);
        Assert.False(MusicManager.Instance.bg_GamePlay.isPlaying);
        // Markers of checkpoints up to the saved one are hidden, so only Point3's green marker
        // remains.
        Assert.False(Active("Point1/obj_Green"));
        Assert.False(Active("Point2/obj_Green"));
        Assert.True(Active("Point3/obj_Green"));
        Assert.Equal(1, Pref("FirstOpen"));
        Assert.Equal(2, Pref("Tutorial"));
        // Holding right for a second must pull the camera past x 49, so it follows the player from
        // 46.
        Do("key RightArrow", "wait 1");
        Assert.True(Find("Main Camera").transform.position.x > 49);
    }

    [Fact]
    public void Arrow_keys_touches_and_jump_button_move_turn_and_double_jump_the_player()
    {
        Enter_Level(1);
        var body = Find("Player/Body").transform;
        Do("key LeftArrow", "wait 0.5", "key LeftArrow up");
        Assert.True(Player_T.position.x < -2);
        // Facing is shown by the sign of the body's x scale: -1 after moving left, 1 after moving
        // right.
        Assert.Equal(-1, body.localScale.x);
        float x = Player_T.position.x;
        Do("touch 1000 540", "wait 0.5", "touch up", "wait 0.1");
        Assert.True(Player_T.position.x > x + 2);
        Assert.Equal(1, body.localScale.x);
        x = Player_T.position.x;
        // A touch at this point of the screen must leave x unchanged to 2 decimals.
        Do("touch 1700 1000", "wait 0.5", "touch up");
        Assert.Equal(x, Player_T.position.x, 2);
        Do("tap btn_Jump", "wait 0.4");
        float once = Player_T.position.y;
        Assert.True(once > 3);
        int mark = Log.GetStringBuilder().Length;
        // A second tap while still in the air must lift the player more than 1 above the first
        // jump's height.
        Do("tap btn_Jump", "wait 0.3");
        Assert.True(Player_T.position.y > once + 1);
        Do("wait 2");
        // After landing the player is back at y 1, and the landing sound is checked only in log
        // text after the mark.
        Assert.Equal(1, Player_T.position.y, 2);
        Assert.Contains("[sound] land", Since(mark));
    }

    [Fact]
    public void Walking_through_a_checkpoint_saves_it_posts_the_event_and_hides_its_marker()
    {
        Enter_Level(1);
        // x 44 is just short of checkpoint 2, which walking right crosses within 0.5 s.
        Teleport(44);
        Do("key RightArrow", "wait 0.5");
        Assert.Equal(2, Pref("CheckPoint1"));
        Assert.Contains("[event] _CheckPoint_1_2", Log.ToString());
        Assert.False(Active("Point2/obj_Green"));
    }

    [Fact]
    public void Touching_spikes_kills_counts_saves_the_time_and_opens_revival_with_an_allowed_interstitial()
    {
        Enter_Level(1);
        Do("wait 20");
        // Set after entering the level, so the death must raise 5 to 6.
        Set("AmountDie", 5);
        Die_On_Spikes();
        Assert.False(Active("Player"));
        Assert.Equal(6, Pref("AmountDie"));
        Assert.Matches(@"\[sound\] die\d", Log.ToString());
        var ragdoll = StandIn.Objects.Single(g => g.name.StartsWith("Ragdoll") && g.activeInHierarchy);
        Assert.Null(ragdoll.transform.parent);
        Assert.InRange(ragdoll.transform.position.x, 5.5f, 8.5f);
        Assert.True(Active("eff_Blood(Clone)"));
        Assert.True(Clock.isStop);
        // The clock stops at the death and its stopped values are what is saved.
        Assert.Equal(Clock.second, Pref("Second"));
        Assert.Equal(Clock.minisecond, Pref("MiniSecond"));
        string shown = Text("text_minisecond");
        Assert.False(Active("obj_Revival"));
        Do("wait 1.2");
        // The shown time must not advance while dead.
        Assert.Equal(shown, Text("text_minisecond"));
        // By 1.2 s after the death the interstitial has been requested but the revival panel is
        // still hidden; it shows by 1.4 s.
        Assert.Contains("[ad] interstitial", Log.ToString());
        Assert.False(Active("obj_Revival"));
        Do("wait 0.2");
        Assert.True(Active("obj_Revival"));
    }

    [Fact]
    public void Revive_spends_5_stamina_and_restarts_at_the_checkpoint_with_hazards_restored()
    {
        Enter_Level(1);
        // Walking right from x 72 trips the latch that switches the laser off and the rotor turns,
        // so the revive below must restore both.
        Teleport(72);
        Do("key RightArrow", "wait 0.5", "key RightArrow up");
        Assert.False(Active("Laser"));
        Assert.NotEqual(0, Find("Laze_Rotate").transform.eulerAngles.z);
        Die_On_Spikes();
        Do("wait 2.4", "tap btn_OK_Revival", "wait 0.2");
        // 345 is 350 less the 5 that a revive costs.
        Assert.Equal(345, Pref("Stamina"));
        Assert.True(Active("Player"));
        Assert.False(Active("obj_Revival"));
        // Checkpoint 1 sits at (0, 1, 0), so the player restarts at the level start.
        Assert.Equal(new Vector3(0, 1, 0), Player_T.position);
        Assert.True(Active("Laser"));
        Assert.Equal(0, Find("Laze_Rotate").transform.eulerAngles.z);
        Assert.False(Clock.isStop);
    }

    [Fact]
    public void Clock_counts_and_saves_its_time_for_the_level_on_every_tick()
    {
        Enter_Level(3);
        Do("wait 3");
        Assert.True(Clock.second >= 1);
        Assert.Equal(Clock.second.ToString(), Text("text_second"));
        Assert.Equal(Clock.second, Pref("Second_Save3"));
        // Each 0.02 s wait is one tick, and every tick must save minisecond and show it at once.
        for (int i = 0; i < 4; i++)
        {
            Do("wait 0.02");
            Assert.Equal(Clock.minisecond, Pref("MiniSecond_Save3"));
            Assert.Equal(Clock.minisecond.ToString(), Text("text_minisecond"));
        }
        // minisecond runs 0 to 60 before second rises, so one second is 61 ticks. Counting ticks
        // this way spans the rollover, so 1 s of waiting must add 50.
        int ticks = Clock.second * 61 + Clock.minisecond;
        Do("wait 1");
        Assert.Equal(ticks + 50, Clock.second * 61 + Clock.minisecond); // one tick each 0.02 s
    }

    [Fact]
    public void Reaching_the_goal_saves_the_win_and_shows_time_and_stars_then_next_level()
    {
        Enter_Level(1);
        // 30 s is written straight into the clock so the saved time and star count are known.
        Clock.second = 30;
        Teleport(110);
        Do("key RightArrow", "wait 0.5");
        Assert.True(Clock.isStop);
        Assert.Contains("[sound] point_Win", Log.ToString());
        Assert.Equal(2, Pref("UnlockLevel"));
        Assert.Equal(1, Pref("First_Unlock1"));
        Assert.Equal(30, Pref("Second1"));
        Assert.Equal(Clock.minisecond, Pref("MiniSecond1"));
        Assert.Equal(1, Pref("CheckPoint1"));
        // 30 s in level 1 earns 2 stars, so obj_Star2 shows and obj_Star3 does not.
        Assert.Equal(2, Pref("Star1"));
        Assert.False(Active("obj_Panel_Win"));
        // The win panel opens only after a delay of about 5.5 s.
        Do("wait 5.5");
        Assert.True(Active("obj_Panel_Win"));
        Assert.True(Active("Bg1"));
        Assert.Equal("30", Text("text_Clock_Second_Win"));
        Assert.True(Active("obj_Star2"));
        Assert.False(Active("obj_Star3"));
        Do("tap btn_Next_Level", "wait 1");
        Assert.Equal("Map2", Scene);
        Assert.Equal(2, Pref("IndexSence"));
    }

    [Fact]
    public void Pause_freezes_and_continues_app_background_pauses_reload_restarts_and_menu_shows_an_ad()
    {
        Enter_Level(1);
        Teleport(44);
        Do("key RightArrow", "wait 0.5", "key RightArrow up", "tap btn_Pause");
        // Pause sets timeScale to 0, and the shown time must stay the same through a 1 s wait.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("obj_Panel_Pause"));
        string shown = Text("text_minisecond");
        Do("wait 1");
        Assert.Equal(shown, Text("text_minisecond"));
        Do("tap btn_Continue", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("obj_Panel_Pause"));
        Assert.NotEqual(shown, Text("text_minisecond"));
        // This step makes the app lose focus, which must open the pause panel on its own.
        Do("pause");
        Assert.True(Active("obj_Panel_Pause"));
        Do("tap btn_Reload", "wait 0.1");
        // Reload puts CheckPoint1 back to 1 even though checkpoint 2 at x 44 was passed, and
        // places the player at the level start.
        Assert.Equal(1, Pref("CheckPoint1"));
        Assert.Equal(new Vector3(0, 1, 0), Player_T.position);
        Assert.False(Active("obj_Panel_Pause"));
        int mark = Log.GetStringBuilder().Length;
        // Leaving for the menu from the pause panel requests an interstitial before loading Start.
        Do("tap btn_Pause", "tap btn_Menu", "wait 0.2");
        Assert.Contains("[ad] interstitial", Since(mark));
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void Sound_and_music_buttons_toggle_icon_saved_value_and_volume()
    {
        Enter_Level(1);
        Do("tap btn_Sound", "tap btn_Music");
        Assert.True(Active("off_Sound"));
        Assert.True(Active("off_Music"));
        Assert.Equal(0, Pref("Sound"));
        Assert.Equal(0, Pref("Music"));
        Assert.Equal(0, MusicManager.Instance.jump.volume);
        Assert.Equal(0, MusicManager.Instance.bg_GamePlay.volume);
        Do("tap btn_Sound", "tap btn_Music");
        Assert.False(Active("off_Sound"));
        Assert.False(Active("off_Music"));
        Assert.Equal(1, Pref("Sound"));
        Assert.Equal(1, Pref("Music"));
        // Turning sound and music back on restores 0.8 and 0.7, not 1.
        Assert.Equal(0.8f, MusicManager.Instance.jump.volume);
        Assert.Equal(0.7f, MusicManager.Instance.bg_GamePlay.volume);
    }

    [Fact]
    public void Turret_aims_at_the_player_in_sight_fires_after_2s_and_its_shot_vanishes_on_the_ground()
    {
        Enter_Level(1);
        Assert.Equal(0, Beam("Turret/Beam"));
        Assert.True(Active("Turret/green"));
        // From x 53 the player is in the turret's sight.
        Teleport(53);
        Do("wait 1");
        var turret = Find("Turret").transform;
        Vector2 aim = Player.Instance.pointLaze.position - turret.position;
        // The beam reaches the player's pointLaze less 0.4, and turret.right points along the aim
        // to within 0.01.
        Assert.Equal(aim.magnitude - 0.4f, Beam("Turret/Beam"), 2);
        Assert.True(Vector2.Distance(aim.normalized, turret.right) < 0.01f);
        Assert.False(Active("Turret/green"));
        // No shot is pooled 1 s after sighting. By 2.1 s one shot exists and the gun sound has
        // played.
        Assert.Empty(ManagerMaths.Instance.list_Laze);
        Do("wait 1.1");
        Assert.Contains("[sound] laze_Gun", Log.ToString());
        var shot = ManagerMaths.Instance.list_Laze.Single();
        // Moving to x 47 takes the player out of the shot's path, so the shot must fall to the
        // ground at y about 0 and turn off. The beam goes back to 0 and the player survives.
        Teleport(47);
        Do("wait 1");
        Assert.False(shot.activeSelf);
        Assert.Equal(0, shot.transform.position.y, 0);
        Assert.Equal(0, Beam("Turret/Beam"));
        Assert.True(Active("Player"));
    }

    [Fact]
    public void Rotating_laser_turns_near_the_player_latch_switches_laser_off_crusher_drops_and_rises()
    {
        Enter_Level(1);
        var rotor = Find("Laze_Rotate").transform;
        var crusher = Find("Ta_Dap/Crusher").transform;
        Do("wait 0.5");
        // The rotor stays at 0 while the player is far away.
        Assert.Equal(0, rotor.eulerAngles.z);
        Teleport(38.7f);
        Do("wait 0.2", "key LeftArrow", "wait 0.3", "key LeftArrow up");
        // After the player stands near x 38.7 and steps left, the rotor is between 20 and 40
        // degrees. The crusher has begun to drop below 5.
        Assert.InRange(rotor.eulerAngles.z, 20, 40);
        Assert.True(crusher.position.y < 5);
        Do("wait 0.8");
        // The crusher bottoms out at 0.5 within another 0.8 s, then is back up at 7 after 2.6 s
        // more.
        Assert.Equal(0.5f, crusher.position.y, 1);
        Do("wait 2.6");
        Assert.Equal(7, crusher.position.y, 0);
        Teleport(72);
        Do("key RightArrow", "wait 1", "key RightArrow up");
        Assert.False(Active("Laser"));
        Assert.Contains("[sound] laze_DisChot", Log.ToString());
        // Walking right from x 72 for 1 s passes the latch, turns the laser off and carries the
        // player beyond x 78 alive.
        Assert.True(Player_T.position.x > 78);
        Assert.True(Active("Player"));

        // A short press with the player staying in its zone through the wait keeps pressing.
        Scenes.Data.notDie = true;
        Find("Ta_Dap/point1").transform.localPosition = new Vector3(0, 0.5f, 0);
        Teleport(40);
        Do("wait 3");
        // More than 1 unit of crusher motion in 1.5 s means it is still pressing.
        Assert.True(Travel("Ta_Dap/Crusher", 1.5f) > 1);
    }

    [Fact]
    public void Saws_speed_up_when_touched_shooter_fires_pooled_saws_that_vanish_on_the_shield_and_box_trap_shows_its_child()
    {
        Scenes.Data.notDie = true;
        Enter_Level(1);
        // The saw moves under 0.6 in 0.5 s at first. Once its green light is on after a touch at x
        // 30.8, it moves more than 2.
        Assert.True(Travel("Saw_Control/Saw", 0.5f) < 0.6f);
        Teleport(30.8f);
        Do("wait 0.1");
        Assert.True(Active("Saw_Control/obj_Green"));
        Assert.True(Travel("Saw_Control/Saw", 0.5f) > 2);

        var saw = Get<Animator>("Saw_Rotate");
        Teleport(22.6f);
        Do("wait 0.1");
        // Touching the rotating saw sets Speed to 1.2. That value still holds 2.8 s later and is
        // back to 0.4 by 3.3 s, when both green lights have changed state.
        Assert.Equal(1.2f, saw.GetFloat("Speed"));
        Assert.False(Active("Saw_Rotate/Light/obj_Green"));
        Do("wait 2.7");
        Assert.Equal(1.2f, saw.GetFloat("Speed"));
        Do("wait 0.5");
        Assert.Equal(0.4f, saw.GetFloat("Speed"));
        Assert.True(Active("Saw_Rotate/Light/obj_Green"));
        Assert.False(Active("Saw_Control/obj_Green"));

        Assert.Empty(ManagerMaths.Instance.list_Shot_Saw);
        Assert.False(Active("Box_Dis_Trap/Trap"));
        Teleport(90);
        // From x 90 the shooter's first pooled saw is out by 2.1 s, and the box trap's child is
        // shown. By 4.7 s the saw has vanished on the shield still right of x 84, and the trap
        // child is hidden again.
        Do("wait 2.1");
        var first = ManagerMaths.Instance.list_Shot_Saw[0];
        Assert.True(first.activeSelf);
        Assert.True(Active("Box_Dis_Trap/Trap"));
        Do("wait 2.6");
        Assert.False(first.activeSelf);
        Assert.True(first.transform.position.x > 84);
        Assert.False(Active("Box_Dis_Trap/Trap"));
    }

    [Fact]
    public void A_laser_beam_ends_where_it_hits_a_block()
    {
        Enter_Level(1);
        Do("wait 0.1");
        // Laser at (78,6) pointing down onto the ground tile centred at (78,-0.5): to the block, plus 0.1.
        Assert.Equal(6.6, Beam("Laser"), 2);
    }

    [Fact]
    public void The_60th_death_shows_the_rate_prompt_before_the_revival_panel()
    {
        Set("AmountDie", 59);
        Enter_Level(1);
        // AmountDie goes from 59 to 60 with this death, the count that brings up the rate prompt.
        Die_On_Spikes();
        Do("wait 1.5");
        Assert.True(Active("obj_Panel_RateMe"));
        Assert.False(Active("obj_Revival"));
        // Closing the rate prompt is what opens the revival panel.
        Do("tap btn_RateMe_Exit");
        Assert.False(Active("obj_Panel_RateMe"));
        Assert.True(Active("obj_Revival"));
    }

    [Theory]
    [InlineData(24, 0, 3, 3)]
    [InlineData(25, 0, 2, 2)]
    [InlineData(34, 3, 2, 3)]
    [InlineData(35, 0, 1, 1)]
    [InlineData(39, 2, 1, 2)]
    [InlineData(40, 1, 0, 1)]
    public void Star_score_against_listed_time_plus_5_never_lowers_the_stored_star(int second, int stored, int star, int saved)
    {
        Set("Star2", stored);
        Enter_Level(2);
        Clock.second = second;
        Assert.Equal(star, ManagerCanvas.Instance.Get_Star());
        Assert.Equal(saved, Pref("Star2"));
    }

    [Theory]
    [InlineData(-1, 0, 0f, false)]
    [InlineData(-1, 0, 0.01f, true)]
    [InlineData(1, 0, 0f, false)]
    [InlineData(1, 0, 0.01f, true)]
    [InlineData(0, -1, 0f, false)]
    [InlineData(0, -1, 0.01f, true)]
    [InlineData(0, 1, 0f, false)]
    [InlineData(0, 1, 0.01f, true)]
    public void Sound_box_holds_only_points_strictly_inside(int sideX, int sideY, float inset, bool inside)
    {
        Enter_Level(1);
        var c = ManagerCanvas.Instance;
        // side -1 puts the point inset from the low edge, side 1 inset from the high edge, and 0
        // at the middle. With inset 0 the point lies on the edge and must count as outside; with
        // 0.01 it is inside.
        float At(float lo, float hi, int side) { return side < 0 ? lo + inset : side > 0 ? hi - inset : (lo + hi) / 2; }
        var point = new Vector2(At(c.transSound_Lerp.position.x, c.transSound_Right.position.x, sideX),
            At(c.transSound_Down.position.y, c.transSound_Up.position.y, sideY));
        Assert.Equal(inside, c.Check_Position_Sound(point));
    }

    [Fact]
    public void Clock_rolls_over_after_61_ticks_and_switches_background_at_10s()
    {
        Enter_Level(1);
        Clock.second = 9;
        Clock.minisecond = 59;
        Do("wait 0.02");
        // minisecond reaches 60 before it rolls over to 0, so a second is 61 ticks. At second 10
        // obj_BgSort9 is swapped for obj_BgSort99.
        Assert.Equal(60, Clock.minisecond);
        Assert.Equal(9, Clock.second);
        Assert.True(Active("obj_BgSort9"));
        Do("wait 0.02");
        Assert.Equal(0, Clock.minisecond);
        Assert.Equal(10, Clock.second);
        Assert.Equal("10", Text("text_second"));
        Assert.Equal(10, Pref("Second_Save1"));
        Assert.Equal(0, Pref("MiniSecond_Save1"));
        Assert.False(Active("obj_BgSort9"));
        Assert.True(Active("obj_BgSort99"));
    }

    [Theory]
    [InlineData(0, 5, 30, false)]
    [InlineData(5, 6, 39, false)]
    [InlineData(5, 6, 41, true)]
    [InlineData(6, 11, 19, false)]
    [InlineData(6, 11, 21, true)]
    [InlineData(6, 9, 50, false)]
    [InlineData(6, 8, 61, true)]
    [InlineData(6, 7, 61, false)]
    public void Interstitial_after_a_death_follows_Clock_Admob_rules(int diedBefore, int diedNow, int seconds, bool allowed)
    {
        Start_Seen();
        Set("AmountDie", diedBefore);
        // Called after AmountDie is set, so diedBefore is the count in place when Default_Check
        // runs.
        Clock_Admob.Instance.Default_Check();
        // At scale 20 each real second of waiting is 20 s of game time, e.g. 41 / 20 = 2.05 s of
        // waiting for row 41. The scale goes back to 1 before the check.
        Time.timeScale = 20;
        Do("wait " + seconds / 20f);
        Time.timeScale = 1;
        Set("AmountDie", diedNow);
        Assert.Equal(allowed, Clock_Admob.Instance.Check_Time_Admob());
    }

    [Fact]
    public void Laser_shot_pool_holds_10_then_reuses_from_index_1()
    {
        Enter_Level(1);
        var mm = ManagerMaths.Instance;
        var a = Find("Point1").transform;
        var b = Find("Point2").transform;
        var c = Find("Point3").transform;
        // Ten calls fill the pool to 10 shots, all placed at a.
        for (int i = 0; i < 10; i++) mm.Set_Bullet(a);
        var first = mm.list_Laze.ToList();
        // The 11th call reuses list index 1, not 0, and keeps the same 10 objects. The next 8
        // calls reach index 9, and the 9th wraps to index 0, which then sits at c.
        mm.Set_Bullet(b);
        Assert.Equal(first, mm.list_Laze);
        Assert.Equal(b.position, mm.list_Laze[1].transform.position);
        Assert.Equal(a.position, mm.list_Laze[0].transform.position);
        for (int i = 0; i < 9; i++) mm.Set_Bullet(c);
        Assert.Equal(c.position, mm.list_Laze[0].transform.position);
        Assert.Equal(10, mm.list_Laze.Count);
    }

    [Fact]
    public void Moving_saw_with_three_points_goes_back_and_forth()
    {
        Enter_Level(1);
        var original = Find("Saw_Control");
        var p3 = new GameObject("P3").transform;
        // P3 is added before copying, so the copy has three points, taken in child order.
        p3.SetParent(original.transform.Find("trans_Point"), false);
        p3.localPosition = new Vector3(0.4f, 0.5f, 0);
        var copy = Object.Instantiate(original);
        var points = Enumerable.Range(0, 3).Select(i => copy.transform.Find("trans_Point").GetChild(i)).ToList();
        var saw = copy.transform.Find("Saw");
        var order = new System.Collections.Generic.List<int>();
        // A point index is recorded only when it differs from the last one recorded. Ping-pong
        // motion must therefore read 0,1,2,1,0,1 within 300 frames.
        for (int f = 0; f < 300 && order.Count < 6; f++)
        {
            host.Frames(1);
            int at = points.FindIndex(p => Vector2.Distance(p.position, saw.position) < 0.05f);
            if (at >= 0 && (order.Count == 0 || order[order.Count - 1] != at)) order.Add(at);
        }
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, order);

        // With the menu flag it moves once a frame at its own speed.
        var menu = Object.Instantiate(original);
        menu.name = "Menu_Saw";
        menu.GetComponent<Saw_Control>().isMenu = true;
        // About 0.5 units in 0.5 s, to 1 decimal.
        Assert.Equal(0.5f, Travel("Menu_Saw/Saw", 0.5f), 1);
    }

    [Fact]
    public void Checkpoint_passed_again_lower_keeps_the_higher_number()
    {
        Enter_Level(1);
        Teleport(80);
        Do("key RightArrow", "wait 0.5", "key RightArrow up");
        Assert.Equal(3, Pref("CheckPoint1"));
        Teleport(44);
        Do("key RightArrow", "wait 0.5", "key RightArrow up");
        // Passing the lower checkpoint still posts its event and hides its marker, but CheckPoint1
        // stays 3.
        Assert.Contains("[event] _CheckPoint_1_2", Log.ToString());
        Assert.False(Active("Point2/obj_Green"));
        Assert.Equal(3, Pref("CheckPoint1"));
    }

    [Theory]
    [InlineData(3, 0, 10, 50, 4, 30, 20)]
    [InlineData(8, 1, 10, 50, 8, 10, 50)]
    [InlineData(8, 1, 40, 50, 8, 30, 20)]
    public void Win_raises_UnlockLevel_only_and_keeps_the_best_time(int unlock, int wonBefore, int bestSecond, int bestMini,
        int unlockAfter, int savedSecond, int savedMini)
    {
        Set("UnlockLevel", unlock);
        Set("First_Unlock3", wonBefore);
        Set("Second3", bestSecond);
        Set("MiniSecond3", bestMini);
        Enter_Level(3);
        Clock.second = 30;
        Clock.minisecond = 20;
        // x 111.5 is at the goal, so one 0.02 s step is enough to win.
        Teleport(111.5f);
        Do("wait 0.02");
        Assert.Equal(unlockAfter, Pref("UnlockLevel"));
        Assert.Equal(1, Pref("First_Unlock3"));
        Assert.Equal(savedSecond, Pref("Second3"));
        Assert.Equal(savedMini, Pref("MiniSecond3"));
    }

    [Fact]
    public void Winning_room_12_reports_the_total_and_returns_to_the_menu_ending()
    {
        Set("Second5", 40);
        Enter_Level(12);
        Clock.second = 30;
        Teleport(111.5f);
        Do("wait 4.2");
        // Room 12 shows no win panel.
        Assert.False(Active("obj_Panel_Win"));
        // 70 is the 40 stored for level 5 plus the 30 of this run.
        Assert.Equal(70, Social.scores["leaderboard_total_time"]);
        Assert.Equal(70, Pref("BestTime"));
        Do("wait 1");
        Assert.Equal("Start", Scene);
        // The menu entry consumes EndWin at once and starts the ending.
        Assert.Equal(0, Pref("EndWin"));
        Assert.True(Get<Tutorial>("Tutorial").enabled);
    }

    [Fact]
    public void Revive_is_locked_for_08s_after_the_panel_opens_and_takes_the_last_5_stamina()
    {
        Set("Stamina", 5);
        Enter_Level(1);
        Die_On_Spikes();
        // The panel opens at about 1.4 s, so a tap at 1.9 s is still inside the 0.8 s lock and is
        // ignored. A tap at 2.4 s revives and takes the stamina from 5 to 0.
        Do("wait 1.5", "wait 0.4", "tap btn_OK_Revival");
        Assert.False(Active("Player"));
        Assert.Equal(5, Pref("Stamina"));
        Do("wait 0.5", "tap btn_OK_Revival");
        Assert.True(Active("Player"));
        Assert.False(Active("obj_Enough_Stamina"));
        Assert.Equal(0, Pref("Stamina"));
    }

    [Fact]
    public void Under_5_stamina_the_top_up_panel_shows_balance_opens_shop_closes_and_revives_after_a_video()
    {
        Set("Stamina", 4);
        Enter_Level(1);
        Die_On_Spikes();
        Do("wait 2.4", "tap btn_OK_Revival");
        Assert.True(Active("obj_Enough_Stamina"));
        // The top-up panel shows the balance of 4.
        Assert.Equal("4", Text("obj_Enough_Stamina/text_Stamina"));
        Do("tap btn_Get_Shop");
        Assert.True(Active("obj_Shop"));
        Do("tap btn_Close_Shop", "tap btn_Exit_Enough");
        Assert.False(Active("obj_Enough_Stamina"));
        // A revive paid by video leaves stamina at 4.
        Do("tap btn_OK_Revival", "tap btn_Free_Video");
        Assert.True(Active("Player"));
        Assert.False(Active("obj_Enough_Stamina"));
        Assert.Equal(4, Pref("Stamina"));
    }
}
