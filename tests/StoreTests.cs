/*
 * Exercises the Store scene and the Utilities upgrade rules. The tests cover bike browsing with
 * wrap, buying, upgrading, colours, video cash and leaving for Tracks or the menu. Messages go to
 * StoreManager, and the tests read labels, bar scales, materials and PlayerPrefs. FloatNear lets
 * float arrays be compared with a small tolerance.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
    /// <summary>
    /// A stat bar's length is its x scale.
    /// </summary>
    static float Bar(string name)
    {
        return Find(name).transform.localScale.x;
    }

    [Fact]
    public void NextAndPreviousWrapAndTheButtonsPriceAndBarsFollowTheBike()
    {
        // Entering plays the store music and an interstitial. Bike 1 is owned, so it can race and
        // be upgraded for 50.
        Load("Store");
        Assert.Contains("Sound: StoreMusic", Printed);
        Assert.Contains("Ads: interstitial shown", Printed);
        Assert.True(Active("1"));
        Assert.True(Get<UIButton>("RaceBtn").enabled);
        Assert.False(Active("RaceBtn/Locked"));
        Assert.False(Active("BuyBtn"));
        Assert.True(Active("UpgradeBtn"));
        Assert.Equal("50", Text("CostOfUpgrade"));
        // Previous from bike 1 wraps to bike 6, which costs 5000 and is locked, and Next wraps
        // back.
        Call("StoreManager", "Previous");
        Assert.True(Active("6"));
        Assert.False(Active("1"));
        Assert.Equal("5000", Text("Price"));
        Assert.False(Get<UIButton>("RaceBtn").enabled);
        Assert.True(Active("RaceBtn/Locked"));
        Assert.True(Active("BuyBtn"));
        Assert.False(Active("UpgradeBtn"));
        Assert.Equal(new[] { 0.6f, 0.5f, 0.45f, 0.9f }, new[] { Bar("SpeedBar"), Bar("PowerBar"), Bar("WeightBar"), Bar("GripBar") });
        Call("StoreManager", "Next");
        Assert.True(Active("1"));
        Assert.Equal(0.2f, Bar("SpeedBar"));
    }

    [Fact]
    public void BuyingDeductsThePriceOrSaysLessCash()
    {
        PlayerPrefs.SetInt("TotalCash", 600);
        Load("Store");
        Call("StoreManager", "Next");
        // Worked: 600 cash minus bike 2's 500 leaves 100. Bike 3 costs more than 100, so that buy
        // is refused and nothing is stored.
        Call("StoreManager", "Buy");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("100", Text("TotalPrice"));
        Assert.Equal("True", PlayerPrefs.GetString("InCollection2"));
        Assert.Equal("Purchased", Text("NotificationLabel"));
        Assert.Equal(1, PlayerPrefs.GetInt("PurchasedBikes"));
        Assert.False(Active("BuyBtn"));
        Call("StoreManager", "Next");
        Call("StoreManager", "Buy");
        Assert.Equal("Less Cash", Text("NotificationLabel"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("", PlayerPrefs.GetString("InCollection3"));
    }

    [Fact]
    public void UpgradesCostFiftyMoveTheBarsAndStopAtFour()
    {
        PlayerPrefs.SetInt("TotalCash", 400);
        Load("Store");
        Call("StoreManager", "Upgrade");
        Assert.Equal(350, PlayerPrefs.GetInt("TotalCash"));
        // The first upgrade costs 50 (400 to 350) and lengthens bike 1's bars. The next four calls
        // leave 200, three more charges of 50, because the fifth call does nothing at four
        // upgrades.
        Assert.Equal(new[] { 0.3f, 0.15f, 0.78f }, new[] { Bar("SpeedBar"), Bar("PowerBar"), Bar("WeightBar") }, new FloatNear());
        for (int i = 0; i < 4; i++)
            Call("StoreManager", "Upgrade");
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(4, Utilities.PerformedUpgrades(1));
        // The iTween stub's ShakeRotation prints this line with the name of the shaken object.
        Assert.Contains("Shaken: FullyUpgradedPanel", Printed);
        Call("StoreManager", "Next");
        // Moving away and back shows FullyUpgraded instead of a cost.
        Call("StoreManager", "Previous");
        Assert.True(Active("FullyUpgraded"));
        Assert.False(Active("CostOfUpgrade"));
        PlayerPrefs.SetInt("TotalCash", 10);
        // With 10 cash the upgrade is refused and the UpgradePanel shakes.
        Call("StoreManager", "Upgrade");
        Assert.Equal("Less Cash", Text("NotificationLabel"));
        Assert.Contains("Shaken: UpgradePanel", Printed);
    }

    [Fact]
    public void UpgradeRulesCapTheStatsAndRaiseTheCost()
    {
        // Runs on Utilities without a scene. Ten upgrades raise bike 6's next cost from 50 to 550
        // and leave the stats below.
        Assert.Equal(0, Utilities.PerformedUpgrades(6));
        Assert.Equal(50, Utilities.CostOfNextUpgrade(6));
        for (int i = 0; i < 10; i++)
            Utilities.Upgrade(6);
        Assert.Equal(550, Utilities.CostOfNextUpgrade(6));
        Assert.Equal(new[] { 1f, 1f, 0.1f, 0.9f }, new[] { Utilities.SpeedOf(6), Utilities.PowOf(6), Utilities.WeiOf(6), Utilities.GripOf(6) }, new FloatNear());
        Assert.Equal(6f, Utilities.RealSpeedOf(6), 3);
        Assert.Equal(1.3f, Utilities.RealPowOf(6), 3);
        Assert.Equal(13500f, Utilities.UpgradedBrakePower(6), 3);
        Assert.Equal(4f, Utilities.RealGripOf(6), 3);
    }

    [Fact]
    public void ColoursStepTheShownBikesMaterialAndAreSaved()
    {
        Load("Store");
        // Next gives colour 1, Blue. Two Prev calls go 1 to 0 and then wrap to 2, Black.
        Call("StoreManager", "NextColour");
        Assert.Equal("Blue", Get<Renderer>("1").material.name);
        Assert.Equal(1, PlayerPrefs.GetInt("MyColour"));
        Call("StoreManager", "PrevColour");
        Call("StoreManager", "PrevColour");
        Assert.Equal("Black", Get<Renderer>("1").material.name);
        Assert.Equal(2, PlayerPrefs.GetInt("MyColour"));
        Call("StoreManager", "Next");
        // Bike 2 has two materials, and the colour lands on the first while Chrome stays second.
        Call("StoreManager", "NextColour");
        Assert.Equal(new[] { "Blue", "Chrome" }, System.Array.ConvertAll(Get<Renderer>("2").materials, m => m.name));
    }

    [Fact]
    public void WatchingAVideoAddsFiftyCash()
    {
        Load("Store");
        Call("StoreManager", "WatchVideo_Coins");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("50", Text("TotalPrice"));
    }

    [Fact]
    public void NextLevelSelectsAnOwnedBikeAndLoadsTracksWithTheBarAndBackGoesToTheMenu()
    {
        Load("Store");
        Call("StoreManager", "Next");
        Call("StoreManager", "NextLevel");
        // Bike 2 is not owned, so NextLevel selects no bike but still loads Tracks with the bar.
        // With bike 1 shown, SelectedCar becomes 1.
        Assert.Equal("", PlayerPrefs.GetString("SelectedCar"));
        Assert.True(Active("Loading"));
        Wait(0.04f);
        Assert.True(Find("LoadingBar").transform.localScale.x > 0);
        Wait(0.1f);
        Assert.Equal("Tracks", Host.SceneName);
        Load("Store");
        Call("StoreManager", "NextLevel");
        Assert.Equal("1", PlayerPrefs.GetString("SelectedCar"));
        Load("Store");
        Call("StoreManager", "Back");
        Wait(Host.FrameTime);
        Assert.Equal("MainMenu", Host.SceneName);
    }
}

/// <summary>
/// Equality for floats within 1e-4, passed to Assert.Equal for arrays of computed values.
/// </summary>
class FloatNear : System.Collections.Generic.IEqualityComparer<float>
{
    public bool Equals(float a, float b)
    {
        return System.Math.Abs(a - b) < 1e-4;
    }

    public int GetHashCode(float f)
    {
        // One hash for every value keeps near values from being split apart by their hash.
        return 0;
    }
}
