/*
 * Runs the single-player race HUD and the end-of-race results. Each frame, Update redraws the
 * elapsed time, nitro bar and speed. It ranks every car tagged MPlayer plus the Player car by
 * WaypointProgressTracker.progressDistance, then works out the player's position and lap. When the
 * player passes the lap count, it calls gameoverrr on the player's SinglePlayerMan. overandout
 * runs only once: it shows an interstitial ad, saves the play count, best time and coin reward to
 * PlayerPrefs, and fills the results panel, which is the same Pause panel the pause handlers use.
 */
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class singlepositionfinder : MonoBehaviour
{
    GameObject[] players;
    public Text distance;
    /// <summary>
    /// Awake keeps the first instance here, and any later copy destroys its own GameObject.
    /// </summary>
    public static singlepositionfinder _pf;
    public int laps = 1;
    float distancetr;
    GameObject dash;
    GameObject pause;
    GameObject coin;
    GameObject coint;
    /// <summary>
    /// Set once the race is over; it freezes the timer, position and lap texts and keeps overandout
    /// from running twice.
    /// </summary>
    bool overb;
    private InterstitialAd iad;
    float starttime;
    private static Action<bool> aar;

    private void Awake()
    {

        if (!_pf)
        {
            _pf = this;
        }
        else
        {
            Destroy(this.gameObject);
            Destroy(this);
        }
    }

    void Start()
    {
        // The race clock counts from this Start call.
        starttime = Time.time;
        GameObject.Find("Main Menu").GetComponent<Button>().onClick.AddListener(Menubtn);
        GameObject.Find("Pausebtn").GetComponent<Button>().onClick.AddListener(pauseandout);
        pause = GameObject.Find("Pause");
        pause.SetActive(false);
        dash = GameObject.Find("Dashboard");
        // The lap target comes from the player's tracker and is compared in Update with the lap
        // derived from distance.
        laps=GameObject.FindGameObjectWithTag("Player").GetComponent<WaypointProgressTracker>().laps;
        requestiad();
    }

    public void requestiad()
    {
        string aid = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        iad= new InterstitialAd(aid);
        AdRequest request = new AdRequest.Builder().Build();
        iad.LoadAd(request);
    }

    void Update()
    {

        float t = Time.time - starttime;

        // For t = 125.4, minutes is 2 and seconds is "5", shown as "2:5"; seconds are not
        // zero-padded.
        string minutes = ((int)t / 60).ToString();
        string seconds = (t % 60).ToString("F0");
        if(!overb)
        {
        GameObject.Find("Timet").GetComponent<Text>().text = minutes+":"+seconds;
        }
        // Scaling by Time.timeScale stops the nitro refill while the game is paused at timescale
        // 0.
        GameObject.Find("Nitrobar").GetComponent<Image>().fillAmount += 0.0005f * Time.timeScale;
       GameObject[] others =  GameObject.FindGameObjectsWithTag("MPlayer");
       // The array is rebuilt every frame, with the Player car in the last slot before sorting.
       players=new GameObject[others.Length+1];
       
        for(int i  =0;i<others.Length;i++)
        {
            players[i] = others[i];
        }
        players[players.Length-1] = GameObject.FindGameObjectWithTag("Player");
         GameObject player = GameObject.FindGameObjectWithTag("Player");
        float speed = player.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().CurrentSpeed;
        // Multiplying by 1.609344, the miles-to-kilometres factor, gives the figure shown with the
        // KMH label.
        speed=(speed*1.609344f);
        GameObject.Find("speedt").GetComponent<Text>().text=Math.Floor(speed).ToString()+" KMH";
       // Bubble sort, descending by progressDistance: afterwards players[0] is the leader, so
       // index j+1 is the race position.
       for(int k = 0;k<players.Length;k++)
       {
           
            for(int kj = 0;kj<players.Length-1;kj++)
            {
                if(players[kj].GetComponent<WaypointProgressTracker>().progressDistance < players[kj+1].GetComponent<WaypointProgressTracker>().progressDistance)
                {
                    GameObject temp =players[kj];
                    players[kj] = players[kj+1];
                    players[kj+1] = temp;
                }
            }

       }
       for(int j = 0;j < players.Length ;j++)
       {
           
           // Only the Player car updates the HUD; AI cars are ranked but otherwise left alone.
           if(players[j].tag == "Player")
           {
            if(!overb)
            {
           GameObject.Find("POS").GetComponent<Text>().text = (j+1).ToString()+"/"+players.Length.ToString()+" Pos";
            }
           distancetr=players[j].GetComponent<WaypointProgressTracker>().progressDistance;

           if(SceneManager.GetActiveScene().name == "cars single")
           {
           // Each scene divides by its own constant, for example 1500/1040 rounds up to lap 2,
           // while a distance of exactly 0 gives lap 0.
           float dist =  distancetr/1040f;
           int ceil =  Mathf.CeilToInt(dist);
            if(!overb)
            {
           GameObject.Find("Lap").GetComponent<Text>().text = ceil.ToString()+"/"+ laps.ToString()+" Lap";
            }
           // Once the rounded-up lap exceeds laps, for example lap 4 of 3, the race is finished.
           if(ceil>laps && !overb)
           {
               
              players[j].GetComponent<SinglePlayerMan>().gameoverrr();
               
           }
           }
           else if(SceneManager.GetActiveScene().name == "cars single 2")
           {
               
               float dist =  distancetr/1700f;
               
           int ceil =  Mathf.CeilToInt(dist);
           if(!overb)
            {
           GameObject.Find("Lap").GetComponent<Text>().text = ceil.ToString()+"/"+ laps.ToString()+" Lap";
            }
           if(ceil>laps && !overb)
           {
               
              players[j].GetComponent<SinglePlayerMan>().gameoverrr();
               

           }
           }
           else if(SceneManager.GetActiveScene().name == "cars single 3")
           {
               
               float dist =  distancetr/2020f;
               
           int ceil =  Mathf.CeilToInt(dist);
           if(!overb)
            {
           GameObject.Find("Lap").GetComponent<Text>().text = ceil.ToString()+"/"+ laps.ToString()+" Lap";
            }
           if(ceil>laps && !overb)
           {
              
              players[j].GetComponent<SinglePlayerMan>().gameoverrr();
               

           }
           }
           else if(SceneManager.GetActiveScene().name == "cars single 4")
           {
               
               float dist =  distancetr/2135f;
               
           int ceil =  Mathf.CeilToInt(dist);
           if(!overb)
            {
           GameObject.Find("Lap").GetComponent<Text>().text = ceil.ToString()+"/"+ laps.ToString()+" Lap";
            }
           if(ceil>laps && !overb)
           {
               
              players[j].GetComponent<SinglePlayerMan>().gameoverrr();
               

           }
           }
           
       }


       }
    }

  public void overandout()
  {
      if(!overb)
      {
      overb =true;
      // The ad is shown only if loading has finished; otherwise the race ends without one.
      if(iad.IsLoaded())
      {
          iad.Show();
      }
     int played = PlayerPrefs.GetInt("Played");
     played++;
     PlayerPrefs.SetInt("Played",played);
     PlayerPrefs.Save();
    if(Social.localUser.authenticated)
    {
        // The leaderboard receives the running count of races played, not a race time.
        Social.ReportScore(played,"YOUR_LEADERBOARD_ID",(bool success) => {
        Debug.Log("Score updated");
    } );
    }
     // The position is read back from the HUD text: "2/5 Pos" splits to "2", which earns 3000
     // coins.
     string pos =   GameObject.Find("POS").GetComponent<Text>().text;
    string[] splitpos = pos.Split(' ');
    string[] finalpos = splitpos[0].Split('/');
    int finalcoins=0;
    if(finalpos[0] =="1")
    {
        finalcoins=4000;
    }
    else if(finalpos[0] =="2")
    {
      finalcoins=3000;
    }
    else if(finalpos[0] =="3")
    {
      finalcoins=2000;
    }
    else
    {
        finalcoins=1000;
    }
    int car = PlayerPrefs.GetInt("SelectedCar");
     // Car bonus: selected car index 1 adds 400, giving 3400 for second place.
     finalcoins=finalcoins +(car+1)*200;
    int track = PlayerPrefs.GetInt("SelectedTrack");
    int lap  =PlayerPrefs.GetInt("SelectedLap");
   // The best time is stored per track and lap count under a key such as 2lap3, in the same m:s
   // form as the timer text.
   string besttime =  PlayerPrefs.GetString(track+"lap"+lap.ToString());
   string[] best = besttime.Split(':');

    string txt =  GameObject.Find("Timet").GetComponent<Text>().text;
     string[] time = txt.Split(':');
     
    // A stored 0:0 counts as no record; otherwise the new time wins with fewer minutes, or with
    // equal minutes and fewer seconds.
    if(Convert.ToInt32(best[0]) == 0 && Convert.ToInt32(best[1]) == 0)
    {
        PlayerPrefs.SetString(track+"lap"+lap.ToString(),GameObject.Find("Timet").GetComponent<Text>().text);
    }
    else if(Convert.ToInt32(time[0]) < Convert.ToInt32(best[0]))
    {
        PlayerPrefs.SetString(track+"lap"+lap.ToString(),GameObject.Find("Timet").GetComponent<Text>().text);
    }
    else if((Convert.ToInt32(time[0]) == Convert.ToInt32(best[0])) && (Convert.ToInt32(time[1]) < Convert.ToInt32(best[1])))
    {
    PlayerPrefs.SetString(track+"lap"+lap.ToString(),GameObject.Find("Timet").GetComponent<Text>().text);
    }
      pause.SetActive(true);
      GameObject.Find("Gamest").GetComponent<Text>().text="Game Over";
      GameObject.Find("ResText").GetComponent<Text>().text="Restart";
      GameObject.Find("Restart").GetComponent<Button>().onClick.AddListener(Restart);
      // Numbers the AI rows CPU1, CPU2 and so on in finishing order.
      int cpu =1;
      for(int i = 0; i < players.Length ; i++)
      {
        // Result rows are found by name with a 1-based index that follows the sorted players, so
        // the panel needs one Posi/Name/Time set per car.
        GameObject.Find("Posi"+(i+1).ToString()).GetComponent<Text>().text = (i+1).ToString();
          
           if(players[i].tag =="Player")
           {
               GameObject.Find("Name"+(i+1).ToString()).GetComponent<Text>().text = PlayerPrefs.GetString("PlayerName");
               GameObject.Find("Time"+(i+1).ToString()).GetComponent<Text>().text = finalcoins.ToString();
       int plcoins = PlayerPrefs.GetInt("Coins");
       plcoins = plcoins + finalcoins;
       PlayerPrefs.SetInt("Coins",plcoins);
       PlayerPrefs.Save();
           }
           else
           {
               
               GameObject.Find("Name"+(i+1).ToString()).GetComponent<Text>().text ="CPU"+cpu.ToString();
               GameObject.Find("Time"+(i+1).ToString()).GetComponent<Text>().text = "-";
               cpu++;
           }
           
          
      }
      }
  }
  public void pauseandout()
  {
      Debug.Log("pause and Out");
    pause.SetActive(true);
      Time.timeScale = 0;
      GameObject.Find("ResText").GetComponent<Text>().text ="Resume";
      // The Restart button is reused as Resume here, and overandout later adds Restart to it.
      GameObject.Find("Restart").GetComponent<Button>().onClick.AddListener(Resume);
      GameObject.Find("Gamest").GetComponent<Text>().text="Pause";
  }

  public void Resume()
  {
      pause.SetActive(false);
      Time.timeScale = 1;

  }
  public void Restart()
  {
      SceneManager.LoadScene(0);
  }

  public void Menubtn()
    {
        // Records that the game has been opened before, then resets the timescale in case the menu
        // is reached while paused.
        PlayerPrefs.SetString("FirstTime","No");
        PlayerPrefs.Save();
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
}
