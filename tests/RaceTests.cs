/*
 * Tests for a car racing game that step the running game frame by frame and check its UI text,
 * saved PlayerPrefs, coins, physics state and spawned objects. Each test starts a race through the
 * inherited Race helper. Do then runs its command strings in order: throttle, frame steps, button
 * clicks, holds and forced collisions. Frame counts are chosen so each assertion falls after the
 * event it checks, such as a finish, a pickup or a slowdown wearing off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Xunit;

public class RaceTests : Play
{
    [Fact]
    public void ASingleRaceEndsWithResultsCoinsAndBestTime()
    {
        Race();
        // The race has five cars and the player starts last.
        Assert.Equal("5/5 Pos", Text("POS"));
        Do("drive 1", "frames 300");
        // The upper bound of 161 leaves one unit above the 160 KMH top speed.
        Assert.InRange(Kmh, 100, 161);
        // After 1400 frames in all, the one-lap race has finished.
        Do("frames 1100");
        Assert.Equal("Game Over", Text("Gamest"));
        Assert.Equal("1/5 Pos", Text("POS"));
        // The result names are in finishing order, with the player's "Noobie" first.
        Assert.Equal(new[] { "Noobie", "CPU1", "CPU2", "CPU3", "CPU4" }, Enumerable.Range(1, 5).Select(i => Text("Name" + i)));
        Assert.Equal("4200", Text("Time1"));
        Assert.Equal(5200, Coins);
        Assert.Equal("1", Saved("Played"));
        // The best lap is stored under key "0lap1" and must match the finishing time on screen.
        Assert.Equal(Text("Timet"), Saved("0lap1"));
        Assert.Equal(1L, GooglePlayGames.PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_ID"]);
    }

    [Fact]
    public void CoinsByPlaceAndCarAndTheBestTimeKeptOnlyWhenFaster()
    {
        // These prefs are set before scene 0 reloads, so the race uses owned car 2 and starts with
        // a 0:30 best lap.
        PlayerPrefs.SetString("Has2", "Yes");
        PlayerPrefs.SetInt("SelectedCar", 2);
        PlayerPrefs.SetString("0lap1", "0:30");
        Do("scene 0");
        Race();
        Do("drive 0.5", "frames 2800");
        Assert.Equal("5/5 Pos", Text("POS"));
        // Last place with car 2 earns 1600, compared with 4200 for the win in the first test.
        Assert.Equal("1600", Text("Time5"));
        // The slower time does not replace the stored 0:30.
        Assert.Equal("0:30", Saved("0lap1"));
    }

    [Fact]
    public void LapsCountUntilTheLastAndASecondRaceStillHasItsFinder()
    {
        Race(2);
        Do("drive 1", "frames 1500");
        Assert.Equal("2/2 Lap", Text("Lap"));
        // While the last lap is under way, no game-over text exists yet.
        Assert.Null(Find("Gamest"));
        Do("frames 1200");
        Assert.Equal("Game Over", Text("Gamest"));
        Do("click Restart");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Do("click Single Player", "click Next", "click Track0", "click Lap1", "frames 60");
        // After 60 frames the new race's timer reads "0:1", so timing started again.
        Assert.Equal("0:1", Text("Timet"));
        Assert.EndsWith("/5 Pos", Text("POS"));
    }

    [Fact]
    public void PauseResumeResetAndMainMenu()
    {
        Race();
        // A short nitro burst leaves the bar partly filled, so the paused check compares a value
        // that was still changing.
        Do("drive 1", "frames 300", "hold Nitrobtn", "frames 20", "release Nitrobtn", "click Pausebtn");
        Assert.Equal("Pause", Text("Gamest"));
        Assert.Equal("Resume", Text("ResText"));
        string time = Text("Timet");
        float nitro = Find("Nitrobar").GetComponent<UnityEngine.UI.Image>().fillAmount;
        float[] at = Enumerable.Append(Others, Player).Select(car => car.transform.position.z).ToArray();
        // For 200 paused frames the timer, the nitro bar and every car's z position must stay
        // frozen.
        Do("frames 200");
        Assert.Equal(time, Text("Timet"));
        Assert.Equal(nitro, Find("Nitrobar").GetComponent<UnityEngine.UI.Image>().fillAmount);
        Assert.Equal(at, Enumerable.Append(Others, Player).Select(car => car.transform.position.z));
        Do("click Restart", "frames 50");
        Assert.Null(Find("Pause"));
        Assert.NotEqual(time, Text("Timet"));
        Do("drive 1", "frames 100", "drive 0", "click Reset");
        var tracker = Player.GetComponent<WaypointProgressTracker>();
        // Reset must stop the car and put it back at the tracker's progressDistance along z,
        // within one decimal place.
        Assert.Equal(0f, Player.GetComponent<Rigidbody>().velocity.magnitude, 1);
        Assert.Equal(tracker.progressDistance, Player.transform.position.z, 1);
        Do("click Pausebtn", "click Main Menu");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Race();
        Do("frames 60");
        Assert.Equal("0:1", Text("Timet"));
    }

    [Fact]
    public void PickupsNitroSpikeBombAndBarrier()
    {
        Race();
        Do("drive 1", "frames 420");
        // By 420 frames the pickups have enabled all three item buttons.
        Assert.True(Pressable("Nitrobtn") && Pressable("Spikebtn") && Pressable("Bombbtn"));
        Do("hold Nitrobtn", "frames 100");
        // Holding nitro pushes the car above 165, past the normal 160 cap, and drains the bar
        // almost empty.
        Assert.True(Kmh > 165);
        Assert.InRange(Find("Nitrobar").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.001f, 0.1f);
        Do("frames 100", "release Nitrobtn", "frames 50");
        Assert.InRange(Kmh, 150, 161);
        // Clicking twice must still produce only one spike, because the button is disabled after
        // the first use.
        Do("click Spikebtn", "click Spikebtn");
        Assert.Single(Object.FindObjectsOfType<SelfDestruct>(), s => s.name == "spikeeee(Clone)");
        Assert.InRange(Vector3.Distance(Find("spikeeee(Clone)").transform.position, Player.transform.position), 5, 8);
        Assert.False(Pressable("Spikebtn"));
        Do("hit spikeeee(Clone)", "frames 50");
        Assert.Null(Find("spikeeee(Clone)"));
        Assert.InRange(Kmh, 0, 81);
        // Hitting the bomb launches the player above y = 1; hitting the Cube barrier later records
        // 0.5 in "Damage0".
        Do("click Bombbtn", "hit Bombee(Clone)", "frames 20");
        Assert.True(Player.transform.position.y > 1);
        Do("frames 200", "hit Cube");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Damage0"));
    }

    [Fact]
    public void ASpikeSlowsForLongerThanABarrier()
    {
        Race();
        Do("drive 1", "frames 600", "hit Cube");
        Assert.InRange(Kmh, 0, 81);
        // A barrier slowdown has ended within 75 frames, while a spike slowdown is still in effect
        // after the same 75 frames.
        Do("frames 75");
        Assert.True(Kmh > 81);
        Do("click Spikebtn", "hit spikeeee(Clone)", "frames 75");
        Assert.InRange(Kmh, 0, 81);
    }

    [Fact]
    public void CpuCarsAreResetOffTrackAndRemoveHazards()
    {
        Race();
        GameObject cpu = Others[0];
        Do("drive 1", "frames 200", $"hit GrassTile {cpu.name}");
        // After the first grass hit the CPU car is still fast; only the second hit, 100 frames
        // later, brings it to rest.
        Assert.True(cpu.GetComponent<Rigidbody>().velocity.magnitude > 10);
        Do("frames 100", $"hit GrassTile {cpu.name}");
        Assert.InRange(cpu.GetComponent<Rigidbody>().velocity.magnitude, 0, 0.5f);
        Do("frames 200", "click Spikebtn", $"hit spikeeee(Clone) {cpu.name}");
        // A spike hit by a CPU car is removed as well.
        Assert.Null(Find("spikeeee(Clone)"));
    }

    [Fact]
    public void CarEffectsSkidRpmCentreOfMassAndSelfDestruct()
    {
        Race();
        Do("drive 1", "frames 5");
        // The player's first grandchild is taken as a wheel, and skid trails are parented to it.
        Transform wheel = Player.transform.GetChild(0).GetChild(0);
        Assert.Equal("SkidTrail(Clone)", wheel.GetChild(0).name);
        Do("frames 100");
        Assert.Equal(0, wheel.childCount);
        Assert.True(Player.GetComponent<rpmcalc>().rpm > 100);
        // The centre of mass is zeroed here and must return to y = -0.5 after one frame.
        Player.GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
        Do("frames 1");
        Assert.Equal(-0.5f, Player.GetComponent<Rigidbody>().centerOfMass.y);
        Do("frames 160");
        // Detached skid trails have destroyed themselves by this point.
        Assert.DoesNotContain(Object.FindObjectsOfType<SelfDestruct>(), s => s.name == "SkidTrail(Clone)");
        // Through the first corner the wheels turn no faster than at top speed (160 KMH, about 1210 rpm).
        Do("frames 240");
        for (int i = 0; i < 40; i++)
        {
            Do("frames 1");
            Assert.InRange(Player.GetComponent<rpmcalc>().rpm, 1000, 1215);
        }
    }
}
