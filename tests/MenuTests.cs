using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstStartSavesDefaults()
    {
        // A fresh prefs file gets these values on first start; best-time keys are the track,
        // "lap", then the lap count.
        Assert.Equal("Noobie", Saved("PlayerName"));
        Assert.Equal("1000", Saved("Coins"));
        Assert.Equal("Yes", Saved("Has0"));
        Assert.Equal("No", Saved("Has9"));
        Assert.Equal("0:0", Saved("3lap4"));
        Assert.Equal("1000", Text("Coins"));
    }

    [Fact]
    public void AnOlderSaveGetsTheBestTimesAndKeepsItsCoins()
    {
        // Prefs lines are type, key and value separated by tabs. Missing keys are added on start,
        // while existing ones keep their values.
        File.WriteAllLines(Engine.prefsFile, new[] { "string\tSet\tYes", "int\tCoins\t777" });
        Game.Start(Engine.prefsFile);
        Assert.Equal("0:0", Saved("2lap3"));
        Assert.Equal("Yes", Saved("Set2"));
        Assert.Equal("777", Saved("Coins"));
    }

    [Fact]
    public void SettingsAreSavedAndShown()
    {
        Do("click Settings", "click Low", "click Sound Off", "click Wheel", "click SettingsClose");
        Assert.Equal(new[] { "Low", "No", "Wheel" }, new[] { Saved("Graphics"), Saved("Sound"), Saved("Steering") });
        // Low maps to quality level 0 and Sound Off to volume 0.
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0f, AudioListener.volume);
        // Restarting reads the choices back; in each pair the chosen button is the one that is not
        // pressable.
        Game.Start(Engine.prefsFile);
        Do("click Settings");
        Assert.False(Pressable("Low") || Pressable("Sound Off") || Pressable("Wheel"));
        Assert.True(Pressable("High") && Pressable("Sound On") && Pressable("Tilt"));
    }

    [Fact]
    public void PanelsDialogsAndLinks()
    {
        Do("click Help");
        Assert.NotNull(Find("HelpPanel"));
        Do("click HelpClose", "click Info");
        Assert.Null(Find("MainPanel"));
        // Escape from the main panel opens the exit dialog.
        Do("click InfoClose", "key Escape");
        Assert.NotNull(Find("MainPanel"));
        Assert.NotNull(Find("ExitDialog"));
        Do("click ExitNo");
        Assert.Null(Find("ExitDialog"));
        // Links and platform calls only print, so the captured output is what gets checked.
        Assert.Contains("facebook.com", Do("click Facebook"));
        Assert.Contains("Achievements:", Do("click Achievements"));
        Assert.Contains("Leaderboards:", Do("click Leaderboard"));
        Do("click Single Player", "click Next", "click Track0", "click Coin Store", "click InAppClose");
        Assert.NotNull(Find("LapPanel"));
        Do("click LapBack", "click TrackBack");
        Assert.NotNull(Find("CarPanel"));
        Do("click CarBack");
        Assert.NotNull(Find("MainPanel"));
        Do("key Escape", "click ExitYes");
        Assert.True(Application.quit);
    }

    [Fact]
    public void CarChoiceBuysWithCoins()
    {
        PlayerPrefs.SetInt("Coins", 6000);
        Do("click Single Player", "click Right");
        Assert.NotNull(Find("Car1"));
        Assert.Equal("5000", Text("Price1"));
        // Next stays hidden while the shown car is not owned.
        Assert.Null(Find("Next"));
        Do("click Buy");
        Assert.Equal(1000, Coins);
        Assert.Equal("Yes", Saved("Has1"));
        Assert.Equal(100.0, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_CAR_1"]);
        Do("click Next");
        Assert.Equal("1", Saved("SelectedCar"));
        Assert.NotNull(Find("TrackPanel"));
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndBrowsingStopsAtTheEnds()
    {
        // Left at the first car stays put, so Right reaches Car1, priced 5000 against 1000 coins.
        Do("click Single Player", "click Left", "click Right", "click Buy");
        Assert.Equal(1000, Coins);
        Assert.Equal("No", Saved("Has1"));
        // Twelve clicks are more than the nine steps to Car9; browsing stops at the last car.
        for (int i = 0; i < 12; i++) Do("click Right");
        Assert.NotNull(Find("Car9"));
        Assert.NotNull(Find("Buy"));
    }

    [Fact]
    public void TrackAndLapChoiceShowBestTimesAndLoadTheRace()
    {
        PlayerPrefs.SetString("2lap3", "1:5");
        Do("click Single Player", "click Next", "click Track2");
        Assert.Equal("1:5", Text("Best3"));
        Do("click Lap3");
        Assert.Equal("cars single 3", SceneManager.GetActiveScene().name);
        Assert.Equal("3", Saved("SelectedLap"));
    }

    [Fact]
    public void RewardedVideoGivesCoins()
    {
        Assert.Contains("Rewarded video ad shown", Do("click Free Coins"));
        int got = int.Parse(Text("CoinAmount"));
        Assert.InRange(got, 100, 399);
        Assert.Equal(1000 + got, Coins);
        Do("click CoinGetClose", "click Free Coins");
        // Two rewards of 100 to 399 on top of 1000.
        Assert.InRange(Coins, 1200, 1798);
    }

    [Fact]
    public void CoinPacksAreUnpaidHere()
    {
        // Without IAPButton.paid every pack fails as declined and pays nothing.
        Do("click Coin Store", "click Pack50k");
        Assert.Equal("Purchase Failed !", Text("CoinHead"));
        Assert.Equal("PaymentDeclined", Text("CoinSub"));
        Assert.Equal(1000, Coins);
    }

    [Fact]
    public void APaidCoinPackAddsItsCoins()
    {
        IAPButton.paid = true;
        Do("click Coin Store", "click Pack250k");
        // 1000 starting coins plus the 250000 pack.
        Assert.Equal(251000, Coins);
        Assert.Equal("250000", Text("CoinAmount"));
        Do("click CoinGetClose", "click InAppClose");
        Assert.NotNull(Find("MainPanel"));
    }

    [Fact]
    public void ReviewPromptAfterPlays()
    {
        // Three plays bring up the prompt. Later keeps it away at the same count, and four plays
        // bring it back.
        PlayerPrefs.SetInt("Played", 3);
        Do("scene 0");
        Assert.NotNull(Find("ReviewDialog"));
        Do("click Later");
        Assert.Null(Find("ReviewDialog"));
        Do("scene 0");
        Assert.Null(Find("ReviewDialog"));
        PlayerPrefs.SetInt("Played", 4);
        Do("scene 0");
        Assert.Contains("play.google.com", Do("click Rate Now"));
        Do("scene 0");
        Assert.Null(Find("ReviewDialog"));
    }
}
