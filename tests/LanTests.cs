using System.Linq;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LanTests : Play
{
    static string Field(string name) => Find(name).GetComponent<InputField>().text;

    static void Lobby() => Do("click Multiplayer", "click Next", "click Track1");

    [Fact]
    public void HostFindAndBrowseLanGames()
    {
        PlayerPrefs.SetString("PlayerName", "Zed");
        Lobby();
        Assert.Equal("lobby", SceneManager.GetActiveScene().name);
        // Each lan line announces a game at that address; hosting adds the local one, so three
        // games are found.
        Do("lan Alice 127.0.0.2", "lan Bob 127.0.0.3", "click Host", "click Find");
        // Found games map an address to its host name.
        Assert.Equal("Zed", NetworkDiscovery.hosts[NetworkDiscovery.localAddress]);
        Assert.Equal("Found 3 Games", Text("found"));
        Do("click Ra", "click Ra");
        Assert.Equal(new[] { "127.0.0.1", "Zed" }, new[] { Field("InputFieldip"), Field("InputName") });
        // Ra does not wrap past the last game, so Ra then La lands on Bob in the middle.
        Do("click Ra", "click La");
        Assert.Equal(new[] { "127.0.0.3", "Bob" }, new[] { Field("InputFieldip"), Field("InputName") });
        Do("click La", "click La");
        Assert.Equal("Alice", Field("InputName"));
    }

    [Fact]
    public void FoundGamesAreKeyedByIp()
    {
        Lobby();
        // The frames let discovery pick up the announcement before the count is read.
        Do("lan Alice 127.0.0.2", "click Find", "frames 5");
        Assert.Equal("Found 1 Games", Text("found"));
        Assert.Equal("127.0.0.2", Field("InputFieldip"));
        Assert.False(Pressable("Ra"));
        // A second announcement from the same address adds no game and leaves the shown name as it
        // was.
        Do("lan Alicia 127.0.0.2", "frames 5");
        Assert.Equal("Found 1 Games", Text("found"));
        Assert.Equal("Alice", Field("InputName"));
    }

    [Fact]
    public void AMultiplayerRaceEndsOnEverySideAndStopsTheHost()
    {
        Lobby();
        Do("click Host", "type LobbyPlayerName Zed", "peer Carol", "click Start");
        Assert.Equal("cars 2", SceneManager.GetActiveScene().name);
        Assert.Equal(Color.green, Player.transform.GetChild(3).GetComponent<MeshRenderer>().material.color);
        Assert.True(Player.transform.GetChild(2).GetComponent<Camera>().enabled);
        Assert.Equal("Zed", Player.transform.GetChild(4).GetChild(0).GetComponent<Text>().text);
        GameObject carol = Others.Single();
        Assert.Equal("Carol", carol.transform.GetChild(5).GetChild(0).GetComponent<Text>().text);
        Assert.False(carol.transform.GetChild(0).gameObject.activeSelf);
        // At 0.3 throttle the local car finishes behind Carol, and second place pays 3200.
        Do("drive 0.3", "frames 2800");
        Assert.Equal("Game Over", Text("Gamest"));
        Assert.Equal(new[] { "Carol", "Zed" }, new[] { Text("Name1"), Text("Name2") });
        Assert.Equal(1000 + 3200, Coins);
        Do("click Main Menu");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        // Leaving ends hosting, so the local address leaves the found list at once; the lobby
        // manager lingers for up to 50 frames.
        Assert.False(NetworkDiscovery.hosts.ContainsKey(NetworkDiscovery.localAddress));
        Assert.NotNull(Find("LobbyManager"));
        Do("frames 50");
        Assert.Null(Find("LobbyManager"));
        Assert.Null(Find("Lobby Camera"));
    }

    [Fact]
    public void AJoinedGameHasItsHost()
    {
        Lobby();
        // With no saved name the local player is Noobie.
        Do("lan Alice 127.0.0.2", "click Find", "click Join", "click Start");
        Assert.Equal("Alice", Others.Single().transform.GetChild(5).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Noobie", Player.transform.GetChild(4).GetChild(0).GetComponent<Text>().text);
    }
}
