/*
 * Drives the menus of a fresh game with typed commands (click, drag, slide, key, wait), then
 * checks the rendered screen text, the log, the in-memory save and the save file on disk.
 * Play.Save is the live save, and tests edit it directly before or between commands. SaveOnDisk
 * parses Data.dat from the play's save folder, so its asserts see only what the game has written
 * out. Restart carries that file's bytes into a new play, so persistence is checked across a full
 * stop and start.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 11-19 of DESIGN.md, driven by typed commands: shop, achievements, options, leaderboard,
/// tutorial, back key, save file, loading scene and testing scene.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// The save file as the next start of the game would read it.
    /// </summary>
    internal static SavedData SaveOnDisk(Play play)
    {
        using FileStream file = File.OpenRead(Path.Combine(play.SaveFolder, "Data.dat"));
        // Each call opens and parses the file again, so a value asserted through it shows that the
        // game wrote it to disk, not only that it changed it in memory.
        return (SavedData)new BinaryFormatter().Deserialize(file);
    }

    /// <summary>
    /// Ends the program and starts it again on the same save file.
    /// </summary>
    static Play Restart(Play play)
    {
        // The bytes are read while the old play still exists. The new play receives them through
        // its beforeStart hook, which writes them into its own folder as Data.dat.
        byte[] save = File.ReadAllBytes(Path.Combine(play.SaveFolder, "Data.dat"));
        // The old play is disposed here, so callers hand in a play that has no using and must not
        // touch it afterwards.
        play.Dispose();
        return new Play(beforeStart: folder => File.WriteAllBytes(Path.Combine(folder, "Data.dat"), save));
    }

    // ---- 11 shop ----

    [Fact]
    public void Shop_opens_on_rockets_swipes_a_page_previews_an_item_and_switches_to_bases()
    {
        using var play = new Play();
        play.Do("wait 0.5", "click Shop", "wait 0.1");
        Assert.Contains("RocketTab <TabActive>", play.Screen);
        Assert.Contains("ItemName \"Basic Rocket\"", play.Screen);

        // A 500-unit drag to the left moves the rocket list one page. The one-second wait lets the
        // snap settle before the scrollbar value of 1 is read.
        play.Do("drag RocketList -500", "wait 1");
        Assert.Contains("ShopScrollbar scrollbar 1", play.Screen);

        play.Do("click Jet Rocket", "wait 0.1");
        Assert.Contains("ItemName \"Jet Rocket\"", play.Screen);
        Assert.Contains("ItemPrice \"4000\"", play.Screen);
        Assert.Contains("PriceLogo <RpLogo>", play.Screen);
        Assert.Contains("preview Jet Rocket at (0, 1) anim Fly_lock", play.Screen);

        play.Do("click BaseTab", "wait 0.1");
        Assert.Contains("BaseTab <TabActive>", play.Screen);
        Assert.Contains("BaseItem2 <Golden>", play.Screen);
        Assert.Contains("preview BasicBaseLook anim Air1", play.Screen);

        // The two bases fit one page, so a swipe snaps back, the next one too.
        string bar = Flight.Line(play.Screen, "ShopScrollbar");
        play.Do("drag BaseList -500", "wait 1", "drag BaseList -500", "wait 1");
        Assert.Equal(bar, Flight.Line(play.Screen, "ShopScrollbar"));
        // Swipes on a list that cannot scroll must still leave play.Errors empty.
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void Buying_a_rocket_with_coins_takes_the_price_unlocks_and_saves_it()
    {
        using var play = new Play();
        // Coins are set on the live save after start. The 500 minus the 200 price leaves the 300
        // that is checked both on screen and on disk.
        Play.Save.coin = 500;
        play.Do("wait 0.5", "click Shop", "click Bottle Rocket", "click Buy");
        Assert.Contains("Are you sure want to buy Bottle Rocket ?", play.Screen);

        play.Do("click Yes", "wait 0.1");
        Assert.Contains("OKText \"Congratulations,  Bottle Rocket is yours\"", play.Screen);
        Assert.Contains("WalletTotal \"300\"", play.Screen);
        Assert.Contains("Equip [button]", play.Screen);
        Assert.Contains("Bottle Rocket", SaveOnDisk(play).theUnlockedRocket);
        Assert.Equal(300, SaveOnDisk(play).coin);
    }

    [Fact]
    public void Buying_a_rocket_without_enough_coins_says_so()
    {
        using var play = new Play();
        // 199 is one coin below the 200 price, the edge case: the purchase is refused, and both
        // the coins and the unlocked list stay unchanged.
        Play.Save.coin = 199;
        play.Do("wait 0.5", "click Shop", "click Bottle Rocket", "click Buy", "click Yes");

        Assert.Contains("OKText \"Not Enough Coin\"", play.Screen);
        Assert.Equal(199, Play.Save.coin);
        Assert.DoesNotContain("Bottle Rocket", Play.Save.theUnlockedRocket);
    }

    [Fact]
    public void An_ad_priced_rocket_is_bought_with_watched_ads()
    {
        using var play = new Play();
        play.Do("wait 0.5", "click Shop", "click Soda Rocket");
        Assert.Contains("PriceLogo <AdsLogo>", play.Screen);

        // After one watched ad the Buy button is not offered yet. After the second, the wallet
        // shows 2, and buying spends the ads, so totalWatchAds returns to 0.
        play.Do("click WatchAds", "wait 1.5");
        Assert.DoesNotContain("Buy [button]", play.Screen);

        play.Do("click WatchAds", "wait 1.5");
        Assert.Contains("WalletTotal \"2\"", play.Screen);

        play.Do("click Buy", "click Yes", "wait 0.1");
        Assert.Contains("OKText \"Congratulations,  Soda Rocket is yours\"", play.Screen);
        Assert.Contains("Soda Rocket", Play.Save.theUnlockedRocket);
        Assert.Equal(0, Play.Save.totalWatchAds);
    }

    [Fact]
    public void A_real_money_rocket_declined_by_the_store_stays_locked()
    {
        using var play = new Play();
        // The store answers the purchase of cash_rocket_1 with PaymentDeclined, which shows up in
        // the log. The rocket stays out of the unlocked list, and Buy remains offered.
        play.Do("wait 0.5", "click Shop", "click Jet Rocket", "click Buy", "click Yes", "wait 0.1");

        Assert.Contains("Purchase of cash_rocket_1 failed: PaymentDeclined", play.Log);
        Assert.DoesNotContain("Jet Rocket", Play.Save.theUnlockedRocket);
        Assert.Contains("Buy [button]", play.Screen);
    }

    [Fact]
    public void Equipping_a_new_rocket_and_base_puts_them_on_the_pad_with_the_bar_levels()
    {
        using var play = new Play();
        // The rocket and base are unlocked by adding their names to the save's lists, so only
        // equipping goes through the shop.
        Play.Save.theUnlockedRocket.Add("Bottle Rocket");
        Play.Save.theUnlockedBasePump.Add("Golden");
        play.Do("wait 0.5", "click Shop", "click Bottle Rocket", "click Equip", "click BaseTab", "click Golden", "click Equip", "wait 0.1");

        Assert.Contains("rocket Bottle Rocket at (0, -1.7)", play.Screen);
        Assert.Contains("base Golden", play.Screen);
        Assert.Contains("pump Golden", play.Screen);
        // Single requires exactly one StandartBase under the scene roots. Its launch bar layers
        // must be scaled to the thresholds 0.8, 0.6 and 0.3.
        LaunchBar bar = EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<StandartBase>()).Single().GetComponentInChildren<LaunchBar>();
        Assert.Equal(new[] { 0.8f, 0.6f, 0.3f }, bar.theBarLayer.Select(l => l.transform.localScale.y));
        Assert.Equal(("Bottle Rocket", "Golden"), (Play.Save.choosenRocket, Play.Save.choosenBasePump));
    }

    // ---- 12 achievements ----

    [Fact]
    public void An_achievement_row_shows_progress_and_claiming_its_level_pays_coins()
    {
        using var play = new Play();
        Play.Save.hitBird = 1;
        play.Do("wait 0.5", "click Achievement");
        Assert.Contains("AchTitle1 \"BIRD PREDATOR\"", play.Screen);
        Assert.Contains("AchProgress1 \"1 / 1\"", play.Screen);
        Assert.Contains("ClaimText1 \"CLAIM\"", play.Screen);

        // One bird hit meets the row's first goal of 1. The claim pays 50 coins, moves the row to
        // its next level with a goal of 10, and records one claim for row 1 in the file.
        play.Do("click Claim1");
        Assert.Contains("PrizeCoin <Coin>", play.Screen);
        Assert.Contains("PrizeText \"50\"", play.Screen);
        Assert.Contains("AchTitle1 \"BIRD CRUSHER\"", play.Screen);
        Assert.Contains("AchProgress1 \"1 / 10\"", play.Screen);
        Assert.Equal(50, SaveOnDisk(play).coin);
        Assert.Equal(1, SaveOnDisk(play).totalClaimedReward[1]);
    }

    // ---- 13 options ----

    [Fact]
    public void Volumes_set_in_options_are_saved_on_close_and_back_after_a_restart()
    {
        // There is no using here, because Restart disposes this play.
        var first = new Play();
        first.Do("wait 0.5", "click Option", "slide SFXSlider 0.3", "slide BGMSlider 0.6", "click OptionClose");
        Assert.Equal((0.3f, 0.6f), (Play.Save.SFXVolume, Play.Save.BMGVolume));

        using Play play = Restart(first);
        // The restarted game loads the volumes from the copied file, and the option sliders show
        // 0.3 and 0.6.
        play.Do("wait 0.5", "click Option");
        Assert.Contains("SFXSlider slider 0.3", play.Screen);
        Assert.Contains("BGMSlider slider 0.6", play.Screen);
    }

    [Fact]
    public void Mute_silences_both_volumes_a_second_press_brings_the_sound_back_and_mute_outlives_a_restart()
    {
        var play = new Play();
        play.Do("wait 0.5", "click Option", "click Mute");
        Assert.Contains("Mute <MuteOn>", play.Screen);
        Assert.Contains("SFXSlider slider 0", play.Screen);
        Assert.Contains("BGMSlider slider 0", play.Screen);
        Assert.True(Play.Save.mute);

        play.Do("click Mute");
        Assert.Contains("Mute <MuteOff>", play.Screen);
        Assert.Contains("SFXSlider slider 1", play.Screen);
        Assert.Contains("BGMSlider slider 1", play.Screen);
        Assert.False(Play.Save.mute);

        // The third press mutes again, and closing the options keeps it, so the restarted game
        // comes up muted with its sliders at 0.
        play.Do("click Mute", "click OptionClose");
        using Play restarted = Restart(play);
        restarted.Do("wait 0.5", "click Option");
        Assert.Contains("Mute <MuteOn>", restarted.Screen);
        Assert.Contains("SFXSlider slider 0", restarted.Screen);
        Assert.True(Play.Save.mute);

        // After the restart, unmuting still brings both sliders back to 1.
        restarted.Do("click Mute");
        Assert.Contains("SFXSlider slider 1", restarted.Screen);
        Assert.Contains("BGMSlider slider 1", restarted.Screen);
    }

    // ---- 14 leaderboard ----

    [Fact]
    public void Leaderboard_when_not_signed_in_tells_the_player_so()
    {
        using var play = new Play();
        play.Do("wait 0.5", "click Leaderboard");

        Assert.Contains("PopUpTitle \"ATTENTION!\"", play.Screen);
        Assert.Contains("You are not login to Google Play Account", play.Screen);
    }

    // ---- 15 tutorial ----

    [Fact]
    public void Tutorial_pages_go_next_and_back_and_close_after_the_last()
    {
        using var play = new Play();
        play.Do("wait 0.5", "click Tutorial");
        Assert.Contains("TutorialImage <Tutorial1>", play.Screen);

        // Next, Next, Back ends on page 2. Three more Next clicks reach page 5, and a further Next
        // closes the tutorial.
        play.Do("click TutorialNext", "click TutorialNext", "click TutorialBack");
        Assert.Contains("TutorialImage <Tutorial2>", play.Screen);

        play.Do("click TutorialNext", "click TutorialNext", "click TutorialNext");
        Assert.Contains("TutorialImage <Tutorial5>", play.Screen);

        play.Do("click TutorialNext");
        Assert.DoesNotContain("TutorialImage", play.Screen);
    }

    // ---- 16 back key ----

    [Fact]
    public void Back_key_asks_to_quit_no_closes_the_prompt_and_yes_quits()
    {
        using var play = new Play();
        // Escape opens the quit prompt and switches off the menu buttons behind it, which is shown
        // by Shop turning to [button off].
        play.Do("wait 0.5", "key Escape");
        Assert.Contains("QuitText \"Quit the game?\"", play.Screen);
        Assert.Contains("Shop [button off]", play.Screen);

        play.Do("click QuitNo");
        Assert.DoesNotContain("QuitText", play.Screen);
        Assert.Contains("Shop [button]", play.Screen);
        // QuitNo closes the prompt and restores the buttons without asking the host to quit. Only
        // QuitYes sets EngineHost.QuitRequested.
        Assert.False(EngineHost.QuitRequested);

        play.Do("key Escape", "click QuitYes");
        Assert.True(EngineHost.QuitRequested);
    }

    // ---- 17 save file ----

    [Fact]
    public void Progress_survives_a_restart_of_the_program()
    {
        var first = new Play();
        first.Do("wait 0.5");
        Play.Save.coin = 1234;
        Play.Save.theUnlockedRocket.Add("Bottle Rocket");
        Play.Save.choosenRocket = "Bottle Rocket";
        // SaveData writes the edited save to Data.dat, which Restart then copies into the next
        // play.
        CloudSaveLoadController.theCSLCont.SaveData();

        using Play play = Restart(first);
        play.Do("wait 0.5", "click Shop");
        // The Bottle Rocket on the pad and 1234 in the wallet show that the choice and the coins
        // were loaded from the file.
        Assert.Contains("rocket Bottle Rocket at (0, -1.7)", play.Screen);
        Assert.Contains("WalletTotal \"1234\"", play.Screen);
    }

    // ---- 18 loading scene ----

    [Fact]
    public void Loading_scene_shows_its_text_then_loads_the_game_scene()
    {
        using var play = new Play("Loading");
        // The loading text is read before any wait, on the first frame. After 0.5 s the game scene
        // with its rocket and menu has replaced it.
        Assert.Contains("LoadingText \"Loading .\"", play.Screen);

        play.Do("wait 0.5");
        Assert.DoesNotContain("LoadingText", play.Screen);
        Assert.Contains("rocket Basic Rocket", play.Screen);
        Assert.Contains("Shop [button]", play.Screen);
    }

    // ---- 19 testing scene ----

    [Fact]
    public void Testing_scene_snaps_its_pages_obeys_the_keys_and_logs_the_json_round_trip()
    {
        using var play = new Play("Testing");
        play.Do("wait 0.1", "drag TestScroll -700", "wait 1");
        // One drag snaps the testing scroll to 0.33, a third of its range, so its page stops lie a
        // third apart.
        Assert.Contains("TestScrollbar scrollbar 0.33", play.Screen);

        // S moves the scroll to its end (1), and A moves it back to its start (0).
        play.Do("key S");
        Assert.Contains("TestScrollbar scrollbar 1", play.Screen);
        play.Do("key A");
        Assert.Contains("TestScrollbar scrollbar 0", play.Screen);

        // The ScrollRect is found by name so that W and D can be checked through its movementType:
        // Clamped and Unrestricted.
        ScrollRect rect = Play.Find<ScrollRect>("TestScroll");
        play.Do("key W");
        Assert.Equal(ScrollRect.MovementType.Clamped, rect.movementType);
        play.Do("key D");
        Assert.Equal(ScrollRect.MovementType.Unrestricted, rect.movementType);

        // The log is split into trimmed, non-empty lines. The first line must hold JSON with coin
        // 1000, and the last two lines must be exactly 0 and 1000, in that order.
        string[] log = play.Log.Split('\n', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);
        Assert.Contains("\"coin\":1000", log[0]);
        Assert.Equal(new[] { "0", "1000" }, log[^2..]);
    }
}
