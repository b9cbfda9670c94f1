using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// The rules the flight rests on, on the components of a running GameScene (Basic Rocket: 600 air,
/// bar thresholds 0.8 / 0.6 / 0.3, 20% bonus).
/// </summary>
public class FlightRuleTests
{
    [Theory]
    [InlineData(0.7f, 720f, 120f)] // above 0.6: all 600 plus the 20% bonus
    [InlineData(0.45f, 360f, 0f)] // 0.3 to 0.6: 20% to 100% of 600, linearly
    [InlineData(0.15f, 60f, 0f)] // below 0.3: 0 to 20% of 600, linearly
    public void CountEnergy_turns_the_bar_into_air_by_three_zones(float bar, float air, float bonus)
    {
        using var play = new Play().Do("wait 0.1");
        StandartRocket rocket = Play.Find<StandartRocket>();

        Assert.Equal(air, rocket.countEnergy(bar, out float gotBonus), 3);
        Assert.Equal(bonus, gotBonus, 3);
    }

    [Fact]
    public void CountEnergy_with_fewer_than_three_thresholds_maps_the_bar_straight_onto_the_max()
    {
        using var play = new Play().Do("wait 0.1");
        StandartRocket rocket = Play.Find<StandartRocket>();
        rocket.barValuePercentage = new[] { 0.8f, 0.6f };

        Assert.Equal(300f, rocket.countEnergy(0.5f, out float bonus), 3);
        Assert.Equal(0f, bonus);
    }

    [Fact]
    public void Bonus_air_fills_its_own_bar_first_then_extra_air_scales_by_the_rockets_max()
    {
        // Seed 1, full bar: 720 air, of which 120 bonus; the SkyAir stage at about 350 ft gives 0.2.
        // The flight drain takes one air a second besides.
        using var play = Flight.Pumped(seed: 1, taps: 14).Do("wait 4");
        Assert.Equal("AirFill <AirBar>", Flight.Line(play.Screen, "AirFill"));
        Assert.Equal("BonusFill <BonusAirBar> fill 0.56", Flight.Line(play.Screen, "BonusFill"));
        Assert.Equal(120f, GameplayManager.theGpMan.bonusValue);

        // Below 600 the main bar moves and the run-out call clears the bonus.
        play.Do("wait 3");
        Assert.Equal("AirFill <AirBar> fill 0.91", Flight.Line(play.Screen, "AirFill"));
        Assert.Equal("BonusFill <BonusAirBar> fill 0", Flight.Line(play.Screen, "BonusFill"));
        Assert.Equal(0f, GameplayManager.theGpMan.bonusValue);

        play.Do("wait 5.5");
        Assert.InRange(Flight.Air(play.Screen) + Flight.Feet(play.Screen), 830f, 831f);
    }

    [Theory]
    [InlineData(160f, "Sky1", 0)] // up to 160 ft under Space's start (400): a normal stage (seed 1 draws Sky1)
    [InlineData(240f, "SkyBossWarning", 0)] // past 160 up to 240: pre-fight
    [InlineData(320f, "SkyBossFight", 0)] // past 240 up to 320: the fight
    [InlineData(400f, "SkyBossDone", 1)] // past 320 up to 400: post-fight, and the level goes up
    public void The_next_stage_comes_from_the_distance_in_80_foot_bands_before_the_next_level(float feet, string stage, int level)
    {
        using var play = new Play().Do("wait 0.1");
        TheBackGround background = GameplayManager.theGpMan.theBG;
        Field(background, "currentTravelLength").SetValue(background, feet);

        Method(background, "NextMove").Invoke(background, null);

        Assert.Equal(stage, background.theForeGround.Last().name.Replace("(Clone)", ""));
        Assert.Equal(level, GameplayManager.theGpMan.Getlevel());
        if (level == 1)
            Assert.Equal(10f / (1.8f * 50f), background.speed, 4); // Space's 1.8 s a stage
    }

    [Fact]
    public void After_a_level_without_a_boss_the_endless_boss_cycle_counts_from_the_last_level()
    {
        using var play = new Play().Do("wait 0.1");
        TheBackGround background = GameplayManager.theGpMan.theBG;
        TheBackGround.ForegroundAndLevelBGCatalouge sky = background.foregroundCatalog[0];
        sky.containBoss = false;
        background.foregroundCatalog[0] = sky;

        // Past 320 ft the level goes up to Space (400 ft, 1.8 s a stage) without a boss ...
        Field(background, "currentTravelLength").SetValue(background, 330f);
        Method(background, "NextMove").Invoke(background, null);
        Assert.Equal(1, GameplayManager.theGpMan.Getlevel());

        // ... and 16000 ft on, the post-fight stage cuts Space's stage time by 15%.
        Field(background, "currentTravelLength").SetValue(background, 16350f);
        Method(background, "NextMove").Invoke(background, null);
        Assert.Equal("SpaceBossDone", background.theForeGround.Last().name.Replace("(Clone)", ""));
        Assert.Equal(10f / (1.8f * 0.85f * 50f), background.speed, 4);
    }

    [Fact]
    public void A_prefab_name_may_stand_in_two_catalogue_categories()
    {
        using var play = new Play();
        TheBackGround background = GameplayManager.theGpMan.theBG;
        background.gameObjectCatalouge.Single(c => c.theCategory == theCategory.Other).theObjectList.Add(UnityEngine.EngineHost.Prefab("Coin"));

        play.Do("wait 0.1");
        Assert.Empty(play.Errors);
        Assert.Equal(3, background.theForeGround.Count);
    }

    [Fact]
    public void Obstacle_damage_past_its_table_is_the_last_entry_and_without_a_table_five()
    {
        using var play = new Play().Do("wait 0.1");
        Obstacle rock = Play.Find<UndestroyableObstacle>(); // 15, 20
        GameplayManager.theGpMan.SetLevel(5);

        Method(rock, "TakeValue").Invoke(rock, null);
        Assert.Equal(20f, Field(rock, "damageToPlayer").GetValue(rock));

        rock.damageToPlayerPerLevel = new float[0];
        Method(rock, "TakeValue").Invoke(rock, null);
        Assert.Equal(5f, Field(rock, "damageToPlayer").GetValue(rock));
    }

    [Fact]
    public void Bonus_value_past_its_table_is_the_last_entry_and_without_a_table_one()
    {
        using var play = new Play().Do("wait 0.1");
        PowerUpBonus magnet = Play.Find<PowerUpBonus>(); // 5 s, 4 s
        GameplayManager.theGpMan.SetLevel(5);

        Method(magnet, "TakeValue").Invoke(magnet, null);
        Assert.Equal(4f, magnet.bonusValue);

        magnet.theBonusValueForLevel = new float[0];
        Method(magnet, "TakeValue").Invoke(magnet, null);
        Assert.Equal(1f, magnet.bonusValue);
    }

    [Fact]
    public void A_bird_can_take_each_of_its_looks_the_last_one_too()
    {
        using var play = new Play().Do("wait 0.1");
        Bird bird = Play.Find<Bird>();
        var looks = new HashSet<string>();

        for (int i = 0; i < 20; i++)
        {
            bird.ChangeAnimation();
            looks.Add(bird.theBirdAnimation.Single(look => look.activeSelf).name);
        }

        Assert.Equal(new[] { "BlueBird", "RedBird" }, looks.OrderBy(name => name));
    }

    static FieldInfo Field(object target, string name)
    {
        for (System.Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (field != null)
                return field;
        }
        throw new System.MissingFieldException(name);
    }

    static MethodInfo Method(object target, string name)
    {
        return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
