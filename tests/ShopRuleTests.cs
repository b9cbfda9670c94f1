using UnityEngine.UI;
using Xunit;

/// <summary>
/// ShopManager's buy rules beyond the job-11 paths (coins enough or short, ads enough, store
/// declining): bases, too few ads, a paid real-money rocket, and an owned item.
/// </summary>
public class ShopRuleTests
{
    [Fact]
    public void Buying_a_base_takes_its_price_in_coins_shows_the_rest_and_saves_it()
    {
        using var play = new Play();
        Play.Save.coin = 500;
        play.Do("wait 0.5", "click Shop", "click BaseTab", "click Golden", "click Buy", "click Yes", "wait 0.1");

        Assert.Contains("OKText \"Congratulations,  Golden is yours\"", play.Screen);
        Assert.Contains("WalletTotal \"200\"", play.Screen);
        Assert.Contains("Equip [button]", play.Screen);
        SavedData saved = MenuTests.SaveOnDisk(play);
        Assert.Equal(200, saved.coin);
        Assert.Contains("Golden", saved.theUnlockedBasePump);
    }

    [Fact]
    public void An_ad_rocket_bought_after_too_few_ads_asks_for_more_ads()
    {
        using var play = new Play();
        // Buy stays hidden until enough ads are watched; a prompt opened on another rocket buys the chosen one.
        play.Do("wait 0.5", "click Shop", "click Soda Rocket", "click WatchAds", "wait 1.5",
            "click Bottle Rocket", "click Buy", "click Soda Rocket", "click Yes");

        Assert.Contains("OKText \"Watch ads please?\"", play.Screen);
        Assert.Equal(1, Play.Save.totalWatchAds);
        Assert.DoesNotContain("Soda Rocket", Play.Save.theUnlockedRocket);
    }

    [Fact]
    public void A_real_money_rocket_the_store_is_told_to_pay_for_is_unlocked_and_saved()
    {
        using var play = new Play();
        UnityEngine.Purchasing.UnityPurchasing.approvePurchasesForTest = true;
        play.Do("wait 0.5", "click Shop", "click Jet Rocket", "click Buy", "click Yes", "wait 0.1");

        Assert.Contains("OKText \"Congratulations,  Jet Rocket is yours\"", play.Screen);
        Assert.Contains("Equip [button]", play.Screen);
        Assert.Contains("Jet Rocket", MenuTests.SaveOnDisk(play).theUnlockedRocket);
    }

    [Fact]
    public void An_owned_item_is_offered_to_equip_and_not_sold_again()
    {
        using var play = new Play();
        play.Do("wait 0.5", "click Shop", "click Bottle Rocket", "click Basic Rocket");
        Assert.Contains("Equip [button]", play.Screen);
        Assert.DoesNotContain("Buy [button]", play.Screen);

        // The Buy button is hidden for an owned item; its handler still refuses the sale.
        Play.Find<Button>("Buy").onClick.Invoke();
        Assert.Contains("OKText \"The item has been sold\"", play.Screen);
    }
}
