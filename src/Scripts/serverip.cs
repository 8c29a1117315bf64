/*
 * Finds LAN games with NetworkDiscovery: each instance broadcasts the stored player name as its
 * data, and on the client side each heard broadcast is collected into a table keyed by the
 * sender's address. The found-count text is updated on each broadcast, and the arrow buttons step
 * through the found games, filling the address and name fields. Start has to run before any
 * broadcast arrives, because it looks up the UI objects by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using System;
public class serverip : NetworkDiscovery
{
    public static serverip sip;
    InputField ip;
    InputField nam;
    Text found;
    Button ra, la;
    int indexg;
    string[] names;
    /// <summary>
    /// Maps each sender address to its broadcast player name; names is a snapshot of the keys,
    /// refreshed when a new address arrives, and indexg points into it.
    /// </summary>
    Dictionary<string,string> currentGames = new Dictionary<string, string>();
    void Start()
    {
        broadcastData = PlayerPrefs.GetString("PlayerName");
        ip = GameObject.Find("InputFieldip").GetComponent<InputField>();
        nam = GameObject.Find("InputName").GetComponent<InputField>();
        found = GameObject.Find("found").GetComponent<Text>();
        ra = GameObject.Find("Ra").GetComponent<Button>();
        la = GameObject.Find("La").GetComponent<Button>();
    }

    public void server()
    {
        StartAsServer();
    }

    public void client()
    {
        StartAsClient();
    }
    public override void OnReceivedBroadcast(string fromAddress, string data)
    {
        string[] address = fromAddress.Split(':');
        if (!currentGames.ContainsKey(address[3]))
        {
            currentGames.Add(address[3], data);
            names = currentGames.Keys.ToArray();
        }
        found.text = "Found " + currentGames.Count.ToString() + " Games";
        // With several games the arrows are enabled and the fields are left alone here; with
        // exactly one, the fields show that game.
        if(currentGames.Count > 1)
        {
            ra.interactable = true;
            la.interactable = true;
        }
        else if(currentGames.Count > 0)
        {
            ip.text = names[indexg];
            nam.text = currentGames[names[indexg]];
        }
    }

    /// <summary>
    /// Stops at the last found game, just as laclk stops at the first.
    /// </summary>
    public void raclk()
    {
        if(indexg < (currentGames.Count - 1))
        {
            indexg++;
            if(currentGames.Count > 0)
            {
                ip.text = names[indexg];
                nam.text = currentGames[names[indexg]];
            }
        }
    }

    public void laclk()
    {
        if (indexg > 0)
        {
            indexg--;
            if (currentGames.Count > 0)
            {
                ip.text = names[indexg];
                nam.text = currentGames[names[indexg]];
            }
        }
    }
}
