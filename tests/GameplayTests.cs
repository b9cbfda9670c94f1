using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-10, played through the host: typed commands, then the screen or the save.
/// Runs use fixed seeds; the comments name what that seed's run meets.
/// </summary>
public class GameplayTests
{
    [Fact]
    public void The_splash_fades_the_logo_in_and_out_then_opens_the_game_with_the_save_loaded()
    {
        using var play = new Play("SplashScreen");
        Assert.Contains("Logo <StudioLogo> alpha 0", play.Screen);

        play.Do("wait 0.8");
        Assert.Contains("Logo <StudioLogo> alpha 1", play.Screen);

        play.Do("wait 2.5");
        Assert.Contains("Title \"HOME\"", play.Screen);
        Assert.DoesNotContain("StudioLogo", play.Screen);
        Assert.NotNull(Play.Save);
    }

    [Fact]
    public void Tapping_the_pump_leaves_home_for_pre_pumping_and_a_tap_beside_it_does_not()
    {
        using var play = new Play().Do("wait 0.5", "tap 0 0");
        Assert.Contains("Title \"HOME\"", play.Screen);

        play.Do("tap 1.5 -3");
        Assert.DoesNotContain("HOME", play.Screen);
        Assert.Contains("TapIcon <TapToPump>", play.Screen);
        Assert.Contains("Pause [button]", play.Screen);
    }

    [Fact]
    public void A_tap_starts_the_countdown_each_tap_adds_five_air_and_the_air_leaks()
    {
        using var play = new Play().Do("wait 0.5", "tap 1.5 -3", "tap 0 0");
        Assert.Contains("Count3 \"3\"", play.Screen);
        Assert.Equal(0f, Flight.Air(play.Screen));

        play.Do("tap 0 0 4");
        float pumped = Flight.Air(play.Screen);
        Assert.InRange(pumped, 19f, 20f);

        // The Basic Rocket leaks 2 air a second while pumping.
        play.Do("wait 1");
        Assert.Contains("Count2 \"2\"", play.Screen);
        Assert.InRange(pumped - Flight.Air(play.Screen), 1.9f, 2.1f);
    }

    [Fact]
    public void Overfilling_the_rocket_explodes_it_and_closing_the_popup_restarts()
    {
        // The limit is 80 air (0.8 of the bar): 16 taps stay at or under it, the 17th passes it.
        using var play = new Play().Do("wait 0.5", "tap 1.5 -3", "tap 0 0", "tap 0 0 16");
        Assert.DoesNotContain("BOOM", play.Screen);

        play.Do("tap 0 0");
        Assert.Contains("PopUpTitle \"BOOM!\"", play.Screen);
        Assert.Contains("PopUpImage <Boom>", play.Screen);
        Assert.Equal(1, Play.Save.failToLaunch);

        play.Do("click PopUpClose", "wait 0.5");
        Assert.DoesNotContain("BOOM", play.Screen);
        Assert.Contains("Title \"HOME\"", play.Screen);
        Assert.DoesNotContain("Pause [button]", play.Screen);
    }

    [Fact]
    public void The_pumped_rocket_takes_off_the_stages_scroll_and_each_foot_and_second_costs_one_air()
    {
        using var play = Flight.Pumped(seed: 1, taps: 14).Do("wait 3.5");
        string early = play.Screen;
        Assert.Contains("rocket Basic Rocket at (0, -2.47) anim Fly", early);
        Assert.DoesNotContain("pump Basic", early);
        Assert.Contains("stage Sky2 y 6.1", early);

        play.Do("wait 1");
        string later = play.Screen;
        Assert.Contains("stage Sky2 y 1.1", later);
        Assert.InRange(Flight.Feet(later) - Flight.Feet(early), 39, 41);
        // A bar past 0.6 gives the rocket's 600 air plus its 20% bonus; each foot then costs one,
        // and the flight drain one a second (the first at take-off).
        Assert.InRange(Flight.Air(early) + Flight.Feet(early), 719f, 720f);
        Assert.InRange(Flight.Air(later) + Flight.Feet(later), 718f, 719f);
    }

    [Fact]
    public void With_no_air_at_the_end_of_the_countdown_the_rocket_falls_and_the_run_ends()
    {
        using var play = new Play().Do("wait 0.5", "tap 1.5 -3", "tap 0 0", "wait 4");

        Assert.Contains("ResultScore \"0\"", play.Screen);
        Assert.Contains("rocket Basic Rocket at (0, -8) anim Fall", play.Screen);
    }

    [Fact]
    public void A_touch_in_flight_moves_the_rocket_sideways_to_it()
    {
        using var play = Flight.Pumped(seed: 1, taps: 14).Do("wait 3.5", "tap -1.5 2", "wait 0.5");
        Assert.Contains("rocket Basic Rocket at (-1.5, -2.47)", play.Screen);

        play.Do("tap 2.5 -4", "wait 0.8");
        Assert.Contains("rocket Basic Rocket at (2.5, -2.47)", play.Screen);
    }

    [Fact]
    public void Obstacles_in_the_rockets_lane_take_air_a_balloon_bursts_and_a_rock_stays()
    {
        // Seed 1 opens with Sky2: a rock in the right lane (15 air), a balloon in the left (20);
        // the flight drain takes one air a second besides.
        using var play = Flight.Pumped(seed: 1, taps: 14).Do("wait 3.5", "tap 1.5 -2.5", "wait 1.2");
        Assert.Contains("anim FlyHit", play.Screen);
        Assert.InRange(Flight.Air(play.Screen) + Flight.Feet(play.Screen), 702f, 703.5f);

        play.Do("tap -1.5 -2.5", "wait 1");
        Assert.InRange(Flight.Air(play.Screen) + Flight.Feet(play.Screen), 681.5f, 682.5f);
        Assert.StartsWith("stage Sky2 y -5.1: Rock(1.5, -7.1)", Flight.Line(play.Screen, "stage Sky2"));
    }

    [Fact]
    public void A_fly_in_comes_up_its_lane_after_a_bottom_warning_and_takes_air()
    {
        // Seed 2: Sky3's meteor key sends a fly-in up the right lane (x 1.5), worth 50 air.
        using var play = Flight.Pumped(seed: 2, taps: 14).Do("wait 4.7");
        Assert.Contains("SmallWarning(Clone) <Warning> alpha 1 at (1.5, -4.5)", play.Screen);
        Assert.Contains("fly-in MeteorMain at (1.5, -7)", play.Screen);

        play.Do("tap 1.5 -2.5", "wait 1.5");
        Assert.DoesNotContain("SmallWarning", play.Screen);
        Assert.Contains("anim FlyHit", play.Screen);
        Assert.InRange(Flight.Air(play.Screen) + Flight.Feet(play.Screen), 666f, 667f);
    }

    [Fact]
    public void The_magnet_pulls_in_side_lane_coins_until_it_wears_off()
    {
        // Seed 2 meets two SkyMagnet stages; the middle lane picks up the first one's magnet.
        using var play = Flight.Pumped(seed: 2, taps: 14).Do("wait 9");
        Assert.Equal("stage SkyMagnet y -1.4: Magnet(0, 1.6) Coin(-1.5, -0.4) Coin(-1.5, -1.4) Coin(1.5, -2.4)",
            Flight.Line(play.Screen, "stage SkyMagnet y -1.4"));
        Assert.DoesNotContain("magnet", Flight.Line(play.Screen, "rocket"));

        // The second stage's side coins, at the same place, are gone: pulled into the rocket.
        play.Do("wait 2");
        Assert.Equal("stage SkyMagnet y -1.4: Magnet(0, 1.6)", Flight.Line(play.Screen, "stage SkyMagnet y -1.4"));
        Assert.EndsWith("magnet effects MagnetEffect", Flight.Line(play.Screen, "rocket"));

        play.Do("wait 6");
        Assert.DoesNotContain("magnet", Flight.Line(play.Screen, "rocket"));
    }

    [Fact]
    public void A_diamond_picked_up_in_flight_is_added_to_the_save_with_the_result()
    {
        // Seed 2 meets two SkyMagnet stages, each with a diamond in the middle lane.
        using var play = Flight.Pumped(seed: 2, taps: 14).Do("wait 9");
        Assert.DoesNotContain("Diamond", Flight.Line(play.Screen, "stage SkyMagnet y -1.4"));

        play.Do("wait 20");
        Assert.Contains("ResultTitle \"RESULT\"", play.Screen);
        Assert.Equal(2, Play.Save.diamond);
    }

    [Fact]
    public void After_a_boss_warning_taps_beat_the_boss_and_flight_resumes_in_the_next_level()
    {
        using var play = Flight.Pumped(seed: 1, taps: 14).Do("wait 13");
        Assert.Contains("BossWarning \"WARNING!\"", play.Screen);

        play.Do("wait 3.5", "click Pause", "tap 0 2.5 4");
        Assert.Contains("Boss(0, 2.5) hp 1", play.Screen);

        play.Do("click Resume", "tap 0 2.5 4");
        Assert.Contains("Boss(0, 2.5) hp 0.2", play.Screen);
        Assert.Equal(480, Flight.Feet(play.Screen));

        play.Do("tap 0 2.5", "wait 3");
        Assert.DoesNotContain("Boss(", play.Screen);
        Assert.Contains("stage SpaceDoubleCoin", play.Screen);
        Assert.InRange(Flight.Feet(play.Screen), 600, 620);
        // Stage 2 (level 1, Space): its text colour (the first entry from the top it has reached)
        // and music.
        Assert.Contains("Height \"" + Flight.Feet(play.Screen) + "Ft.\" #FFEA04", play.Screen);
        Assert.Equal(new[] { "bgm_space" },
            SoundManager.theSoundManager.musicSource.Where(s => s.isPlaying).Select(s => s.clip.name));
    }

    [Fact]
    public void A_boss_left_unbeaten_drains_the_air_and_ends_the_run()
    {
        // Seed 3 with 13 taps reaches the boss with under 70 air.
        using var play = Flight.Pumped(seed: 3, taps: 13).Do("wait 20");

        Assert.Contains("Boss(0, 2.5) hp 1", play.Screen);
        Assert.Contains("ResultScore \"480\"", play.Screen);
        Assert.Contains("anim Fall", play.Screen);
    }

    [Fact]
    public void Pause_freezes_the_flight_resume_goes_on_and_quit_returns_home()
    {
        using var play = Flight.Pumped(seed: 1, taps: 14).Do("wait 4", "click Pause");
        string paused = play.Screen;
        Assert.Contains("PausedText \"PAUSED\"", paused);

        play.Do("wait 1");
        Assert.Equal(Flight.Feet(paused), Flight.Feet(play.Screen));
        Assert.Equal(Flight.Air(paused), Flight.Air(play.Screen));

        play.Do("click Resume", "wait 1");
        Assert.DoesNotContain("PAUSED", play.Screen);
        Assert.InRange(Flight.Feet(play.Screen) - Flight.Feet(paused), 39, 42);

        play.Do("click Pause", "click Quit", "wait 0.5");
        Assert.Contains("Title \"HOME\"", play.Screen);
        Assert.Contains("rocket Basic Rocket at (0, -1.7) anim Stay", play.Screen);
        Assert.DoesNotContain("RESULT", play.Screen);

        play.Do("tap 1.5 -3");
        Assert.Contains("TapIcon <TapToPump>", play.Screen);

        // Taps while paused do not pump; after a quit while pumping, the next run pumps as before.
        play.Do("tap 0 0", "tap 0 0 3", "click Pause");
        float air = Flight.Air(play.Screen);
        play.Do("tap 0 0 4");
        Assert.Equal(air, Flight.Air(play.Screen));

        play.Do("click Quit", "wait 0.5", "tap 1.5 -3", "tap 0 0", "tap 0 0 3");
        Assert.Contains("rocket Basic Rocket at (0, -1.7) anim Pump", play.Screen);
    }

    [Fact]
    public void The_result_shows_and_saves_the_run_an_ad_doubles_its_coins_and_restart_goes_home()
    {
        // Seed 1 with 10 taps: about 300 air, the run ends by itself at 336 ft with 8 coins.
        using var play = Flight.Pumped(seed: 1, taps: 10).Do("wait 12.5");
        Assert.Contains("ResultScore \"336\"", play.Screen);
        Assert.Contains("ResultCoins \"8\"", play.Screen);
        SavedData save = Play.Save;
        Assert.Equal((8, 336, 336, 1), (save.coin, save.totalFlyFt, save.highScore, save.successLaunch));
        Assert.Equal(1, save.successLaunchAchievedLevel);

        play.Do("click DoubleCoinAds", "wait 3");
        Assert.Contains("ResultCoins \"16\"", play.Screen);
        Assert.Contains("DoubleCoinIcon <DoubleCoin>", play.Screen);
        Assert.Contains("DoubleCoinAds <WatchAdLocked> [button off]", play.Screen);
        Assert.Equal(16, Play.Save.coin);

        // The A key is the ad button's shortcut: with the ad watched, it pays nothing more.
        play.Do("key A", "wait 3");
        Assert.Equal(16, Play.Save.coin);

        play.Do("click Restart", "wait 0.5");
        Assert.DoesNotContain("RESULT", play.Screen);
        Assert.Contains("Title \"HOME\"", play.Screen);
    }
}

/// <summary>
/// Starting a run and reading the flight off the screen.
/// </summary>
static class Flight
{
    /// <summary>
    /// Taps the pump, starts the countdown and pumps `taps` times: 14 fill the bar past 0.6,
    /// the countdown then launches about 3.5 s later.
    /// </summary>
    public static Play Pumped(int seed, int taps)
    {
        return new Play(seed: seed).Do("wait 0.5", "tap 1.5 -3", "tap 0 0", "tap 0 0 " + taps);
    }

    public static string Line(string screen, string start)
    {
        return screen.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(start)) ?? "";
    }

    public static float Air(string screen)
    {
        return float.Parse(Line(screen, "air ").Substring(4), CultureInfo.InvariantCulture);
    }

    public static int Feet(string screen)
    {
        return int.Parse(Regex.Match(screen, "Height \"(\\d+)Ft\\.\"").Groups[1].Value);
    }
}
