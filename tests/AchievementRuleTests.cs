/*
 * Writes achievement counters straight into the save of a fresh game, opens the achievement
 * screen, and then reads the rendered screen text and the save after each claim.
 */
using Xunit;

/// <summary>
/// AchievementData's rules: a progress jump past several milestones, and the prize types of
/// src/Resources/AchievementJSON.json (the coin prize is claimed in MenuTests, job 12).
/// </summary>
public class AchievementRuleTests
{
    [Fact]
    public void Progress_past_several_milestones_raises_the_level_one_step_for_each()
    {
        using var play = new Play();
        Play.Save.successLaunch = 10;   // milestones 1, 5, 10, 25 ...
        play.Do("wait 0.5", "click Achievement");

        // Ten launches pass the milestones 1, 5 and 10 but not 25, so both the level and the
        // finished-achievement total read 3 before any claim.
        Assert.Equal(3, Play.Save.successLaunchAchievedLevel);
        Assert.Equal(3, Play.Save.totalFinAch);
        Assert.Contains("ClaimText0 \"CLAIM\"", play.Screen);

        play.Do("click Claim0", "click PopUpClose", "click Claim0", "click PopUpClose", "click Claim0", "click PopUpClose");
        Assert.Equal(50 + 100 + 200, Play.Save.coin);
        Assert.Contains("AchTitle0 \"NOT SO NEWBIE PILOT\"", play.Screen);
        Assert.Contains("AchProgress0 \"10 / 25\"", play.Screen);
    }

    [Fact]
    public void A_diamond_prize_adds_diamonds_and_the_last_level_shows_max()
    {
        using var play = new Play();
        Play.Save.totalFinAch = 38;   // Achievement9's only level: 10 diamonds
        play.Do("wait 0.5", "click Achievement", "click Claim9");

        Assert.Contains("PrizeDiamond <Diamond>", play.Screen);
        Assert.DoesNotContain("PrizeCoin", play.Screen);
        Assert.Contains("PrizeText \"10\"", play.Screen);
        // A fresh save holds no coins or diamonds, so this prize alone gives 10 diamonds and the
        // coins stay at 0.
        Assert.Equal((10, 0), (Play.Save.diamond, Play.Save.coin));
        Assert.Contains("AchPrize9 \"MAX\"", play.Screen);
    }
}
