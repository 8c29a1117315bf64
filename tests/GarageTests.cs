using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Play
{
    [Fact]
    public void BrowseBuySelectNameTrackAndRace()
    {
        // 6000 coins leave 1000 after the 5000 price of Car1 asserted below.
        PlayerPrefs.SetInt("Coins", 6000);
        PlayerPrefs.SetString("SM", "Single");
        Do("scene 1", "click Left", "click Car1");
        Assert.Equal(1000, Coins);
        Assert.Equal("Select", Text("Car1Label"));
        Do("click Car1");
        Assert.Equal("Selected", Text("Car1Label"));
        Assert.Equal("1", Saved("SelectedCar"));
        Do("click TrackRight", "click SelectTrack1", "type PlayerName Speedy");
        Assert.Equal("Selected", Text("SelectTrack1Label"));
        Assert.Equal("Speedy", Saved("PlayerName"));
        Do("click Race");
        Assert.Equal("cars single 2", SceneManager.GetActiveScene().name);
        Assert.Equal("PlayerCar1(Clone)", Player.name);
    }

    [Fact]
    public void TooFewCoinsShowTheVideoOffer()
    {
        Do("scene 1", "click Left", "click Car1");
        Assert.Equal("Buy", Text("Car1Label"));
        Assert.NotNull(Find("NotEnoughPanel"));
        Do("click Watch For Coins");
        // The starting 1000 plus one video reward of 100 to 399.
        Assert.InRange(Coins, 1100, 1399);
    }

    [Fact]
    public void ADamagedCarNeedsServiceBeforeItRaces()
    {
        // Any nonzero Damage0 puts car 0 into service and blocks racing.
        PlayerPrefs.SetFloat("Damage0", 10);
        Do("scene 1");
        Assert.Equal("Service", Text("Car0Label"));
        Assert.False(Pressable("Race"));
        Do("click Car0");
        Assert.False(Pressable("Pay 3000"));
        Do("click Watch Video");
        Assert.Equal(0f, PlayerPrefs.GetFloat("Damage0"));
        Assert.Equal(1000, Coins);
        Assert.Null(Find("ServicePanel"));
        Assert.True(Pressable("Race"));
    }

    [Fact]
    public void ServiceCosts3000Coins()
    {
        // 2900 is just under the 3000 service price, so a single video reward makes it affordable.
        PlayerPrefs.SetFloat("Damage0", 12);
        PlayerPrefs.SetInt("Coins", 2900);
        Do("scene 1", "click Car0");
        Assert.False(Pressable("Pay 3000"));
        Do("click ServiceClose", "click Left", "click Car1", "click Watch For Coins", "click NotEnoughClose", "click Right", "click Car0");
        // The reward is random, so the cost is checked against the balance read here.
        int earned = Coins;
        Do("click Pay 3000");
        Assert.Equal(earned - 3000, Coins);
        Assert.Equal("Select", Text("Car0Label"));
        Assert.Equal(0f, Find("Car0Damage").GetComponent<Slider>().value);
    }
}
