/*
 * Drives the car and track selection screen. Start restores the saved car, track, ownership and
 * damage from PlayerPrefs into per-car and per-track UI panels, and Update then keeps those
 * panels, the coin count and the race button in step every frame. Each car's state is carried by
 * the label of its panel's first button (Buy, Select, Selected or Service): Start writes it,
 * selectcarclk and the service handlers change it, and Update reads it back. A rewarded video is
 * requested in Start and again after each close, failure or reward, and Watchclk records which
 * reward the player chose so the reward handler can either repair a car or add coins.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
public class SelectionController : MonoBehaviour
{
    /// <summary>
    /// Shared rewarded-video instance; handlers are attached in Start and detached in OnDestroy so
    /// a destroyed screen stops receiving ad events.
    /// </summary>
    private RewardBasedVideoAd readv;
    /// <summary>
    /// Index of the car whose service dialog was opened by selectcarclk; both repair paths, paid
    /// and ad-based, reset this car's damage.
    /// </summary>
    public int servicecarnum;
    public InputField pname;
    public Text coint;
    /// <summary>
    /// One panel per car, indexed by car number: child 0 is the action button whose label acts as
    /// the car's state, child 2 holds the price text and child 3 the damage slider.
    /// </summary>
    public GameObject[] pricelist;
    public Button la;
    public Button ra;
    public Button lat;
    public Button rat;
    /// <summary>
    /// tracklist and selectlist run in parallel by track index, and child 0 of each selectlist
    /// entry is that track's select button.
    /// </summary>
    public GameObject[] tracklist;
    public GameObject[] selectlist;
    public GameObject serviceui;
    public GameObject notenough;
    public Button pay3;
    public Button watch;
    public Button racebtn;
    public Button watch2;
    public GameObject exit;
    public GameObject review;
    /// <summary>
    /// carnum is the car currently shown, not necessarily the saved choice; the arrow handlers move
    /// it, while the saved choice lives under the SelectedCar key.
    /// </summary>
    int carnum;
    int tracknum;
    /// <summary>
    /// Set by Watchclk to "Servicead" or "rupiya" and read when the reward arrives, choosing
    /// between a repair and coins.
    /// </summary>
    string adfor;
    // Start is called before the first frame update
    void Start()
    {
        Adsdisplay._ads.hidead();
        // Both watch buttons stay disabled until Update sees a loaded video.
        watch2.interactable = false;
        watch.interactable = false;
        readv = RewardBasedVideoAd.Instance;
        readv.OnAdClosed += HandleRewardBasedVideoClosed;
        readv.OnAdRewarded += HandleRewardBasedVideoRewarded;
        readv.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Missing keys read as 0, so a first run starts on track 0 and car 0.
        tracknum = PlayerPrefs.GetInt("SelectedTrack");
        carnum = PlayerPrefs.GetInt("SelectedCar");
        selectlist[tracknum].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Selected";
        selectlist[tracknum].transform.GetChild(0).GetComponent<Button>().interactable = false;
        // Cars sit 10 units apart along negative x, so car 3 puts this object at x = -30; the
        // arrow handlers later compare this x against their bounds.
        gameObject.transform.position = new Vector3(carnum * -10, 6.2f, 15.08f);
        // Only owned cars (Has<n> set to Yes) get their damage restored. Damage runs from 0 to 10
        // and tints the slider fill from green toward red, so damage 5 gives the midpoint colour,
        // and 10 or more relabels the button Service.
        for (int a = 0; a < pricelist.Length; a++)
        {
            if(PlayerPrefs.GetString("Has" + a) == "Yes")
            {
                float dmg = PlayerPrefs.GetFloat("Damage" + a);
                pricelist[a].transform.GetChild(3).GetComponent<Slider>().value = dmg;
                pricelist[a].transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(Color.green, Color.red, dmg / 10);
                if(dmg >= 10)
                {
                    pricelist[a].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Service";
                }
                else
                {
                    pricelist[a].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Select";
                }
            }
        }
        // The review prompt shows when the play count is at least 2 and a multiple of 3 plus the
        // number of Later presses, and only until Rate is pressed; with Later = 1 it appears at
        // plays 4, 8, 12.
        int play = PlayerPrefs.GetInt("Played");
        if(play%(3 + PlayerPrefs.GetInt("Later")) == 0 && !PlayerPrefs.HasKey("Review") && play >= 2)
        {
            review.SetActive(true);
        }
        // The saved car overrides the loop's label: a broken car shows Service so it can be
        // repaired, otherwise it is marked Selected and its button is disabled.
        if(PlayerPrefs.GetFloat("Damage" + carnum) >= 10)
        {
            pricelist[carnum].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Service";
        }
        else
        {
            pricelist[carnum].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Selected";
            pricelist[carnum].transform.GetChild(0).GetComponent<Button>().interactable = false;
        }
        pricelist[carnum].SetActive(true);
        // First rewarded-video request; later ones come from the ad event handlers.
        requestread();
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_0", 100, (bool successs) => { });
    }
    private void OnDestroy()
    {
        readv.OnAdClosed -= HandleRewardBasedVideoClosed;
        readv.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        readv.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
    }
    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            exit.SetActive(true);
        }
        // The race button is gated on the saved car's label, so racing is blocked while the
        // selected car needs service.
        if(pricelist[PlayerPrefs.GetInt("SelectedCar")].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text == "Service")
        {
            racebtn.interactable = false;
        }
        else
        {
            racebtn.interactable = true;
        }
        // When the field still shows the default Noobie and a different name is stored, the stored
        // name is shown; edits are written back by nameendedit.
        if(pname.text == "Noobie" && PlayerPrefs.GetString("PlayerName") != "Noobie")
        {
            pname.text = PlayerPrefs.GetString("PlayerName");
        }
        coint.text = PlayerPrefs.GetInt("Coins").ToString();
        // Only the panel of the car being viewed is active, and only the track and select panels
        // matching tracknum.
        for (int a = 0; a < pricelist.Length; a++)
        {
            if(a == carnum)
            {
                pricelist[a].SetActive(true);
            }
            else
            {
                pricelist[a].SetActive(false);
            }
        }
        for(int a = 0; a < tracklist.Length; a++)
        {
            if(a == tracknum)
            {
                tracklist[a].SetActive(true);
                selectlist[a].SetActive(true);
            }
            else
            {
                tracklist[a].SetActive(false);
                selectlist[a].SetActive(false);
            }
        }
        // The watch buttons are only enabled here; the reward handler disables them again.
        if (readv.IsLoaded())
        {
            watch.interactable = true;
            watch2.interactable = true;
        }
    }
    /// <summary>
    /// Opens the app's store page, then marks the review as done so Start never shows the prompt
    /// again.
    /// </summary>
    public void Rateclk()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.cyvivio.miniracingmania");
        PlayerPrefs.SetString("Review", "Yes");
        review.SetActive(false);
    }
    /// <summary>
    /// Each Later press raises the modulus used in Start, spacing prompts further apart: the first
    /// press stores 1, then 2, 3 and so on.
    /// </summary>
    public void laterclk()
    {
        if (PlayerPrefs.HasKey("Later"))
        {
            int later = PlayerPrefs.GetInt("Later");
            later++;
            PlayerPrefs.SetInt("Later", later);
        }
        else
            PlayerPrefs.SetInt("Later", 1);
        review.SetActive(false);
    }
    public void exityclk()
    {
        Application.Quit();
    }
    public void exitnclk()
    {
        exit.SetActive(false);
    }
    public void addbtnclk()
    {
        notenough.SetActive(true);
    }
    /// <summary>
    /// Loads the next rewarded video into the shared instance; it is called from Start and from the
    /// closed, failed and rewarded handlers, so a new request follows each ad cycle.
    /// </summary>
    private void requestread()
    {
        string aid = "YOUR_REWARDED_AD_UNIT_ID";
        AdRequest adrequest = new AdRequest.Builder().Build();
        readv.LoadAd(adrequest, aid);
    }
    /// <summary>
    /// The ad type is recorded even when no video is loaded, in which case nothing is shown.
    /// </summary>
    public void Watchclk(string ad)
    {
        adfor = ad;
        if (readv.IsLoaded())
        {
            readv.Show();
        }
    }
    /// <summary>
    /// Retries at once on every load failure.
    /// </summary>
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        requestread();
    }
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        requestread();
    }
    /// <summary>
    /// Servicead repairs the car in servicecarnum the same way payserviceclk does but without
    /// charging coins; rupiya adds a random amount from 100 to 399 coins, since the int overload of
    /// Random.Range excludes its upper bound.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (adfor == "Servicead")
        {
            serviceui.SetActive(false);
            PlayerPrefs.SetFloat("Damage" + servicecarnum, 0);
            PlayerPrefs.Save();
            pricelist[servicecarnum].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Select";
            pricelist[servicecarnum].transform.GetChild(3).GetComponent<Slider>().value = 0;
            pricelist[servicecarnum].transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(Color.green, Color.red, 0 / 10);
        }
        else if (adfor == "rupiya")
        {
            int reward = UnityEngine.Random.Range(100, 400);
            int coin = PlayerPrefs.GetInt("Coins");
            coin = coin + reward;
            PlayerPrefs.SetInt("Coins", coin);
            PlayerPrefs.Save();
        }
        // The buttons stay disabled until Update sees the newly requested video loaded.
        watch.interactable = false;
        watch2.interactable = false;
        requestread();
    }
    public void nameendedit()
    {
        PlayerPrefs.SetString("PlayerName", pname.text);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// A saved car of 15 never starts a race. In single mode tracks 0 to 3 map to build scenes 4,
    /// 6, 8 and 10; multi mode always loads scene 2 whatever the track; any other mode or track
    /// value does nothing.
    /// </summary>
    public void raceclk()
    {
        if(PlayerPrefs.GetInt("SelectedCar") != 15)
        {
            if(PlayerPrefs.GetString("SM") == "Single")
            {
                if (PlayerPrefs.GetInt("SelectedTrack") == 0)
                {
                    SceneManager.LoadScene(4);
                }
                else if (PlayerPrefs.GetInt("SelectedTrack") == 1)
                {
                    SceneManager.LoadScene(6);
                }
                else if (PlayerPrefs.GetInt("SelectedTrack") == 2)
                {
                    SceneManager.LoadScene(8);
                }
                else if (PlayerPrefs.GetInt("SelectedTrack") == 3)
                {
                    SceneManager.LoadScene(10);
                }
            }
            else if(PlayerPrefs.GetString("SM") == "Multi")
            {
                SceneManager.LoadScene(2);
            }
        }
    }
    public void backclk()
    {
        // Marks the first visit as done before returning to scene 0.
        PlayerPrefs.SetString("FirstTime", "No");
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Moves the view one car toward car 0, allowed only while x is at most -1, that is, not on car
    /// 0; both arrows stay disabled until animevent re-enables them.
    /// </summary>
    public void rightarrowclk()
    {
        if(transform.position.x <= -1)
        {
            la.interactable = false;
            ra.interactable = false;
            gameObject.GetComponent<Animator>().SetBool("Left", false);
            gameObject.GetComponent<Animator>().SetBool("Right", true);
            carnum--;
        }
    }
    /// <summary>
    /// Moves the view one car toward higher numbers, allowed while x is at least -89; both arrows
    /// stay disabled until animevent runs.
    /// </summary>
    public void leftarrowclk()
    {
        if(transform.position.x >= -89f)
        {
            la.interactable = false;
            ra.interactable = false;
            gameObject.GetComponent<Animator>().SetBool("Right", false);
            gameObject.GetComponent<Animator>().SetBool("Left", true);
            carnum++;
        }
    }
    /// <summary>
    /// Clears both direction flags so the animator leaves the move state, and re-enables the car
    /// arrows that the arrow handlers disabled.
    /// </summary>
    public void animevent()
    {
        gameObject.GetComponent<Animator>().SetBool("Right", false);
        gameObject.GetComponent<Animator>().SetBool("Left", false);
        la.interactable = true;
        ra.interactable = true;
    }
    /// <summary>
    /// The action depends on the clicked panel's button label: Buy, Select or Service.
    /// </summary>
    public void selectcarclk(int carnumber)
    {
        if (pricelist[carnumber].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text == "Buy")
        {
            // The price is parsed from the panel's price text, so text that is not a whole number
            // makes Convert throw.
            int coinno = Convert.ToInt32(pricelist[carnumber].transform.GetChild(2).GetComponent<Text>().text);
            // Buying only marks the car owned and relabels it Select; it does not select it. Cars
            // 1 to 9 also each report a matching achievement as complete.
            if (PlayerPrefs.GetInt("Coins") - coinno >= 0)
            {
                int coins = PlayerPrefs.GetInt("Coins");
                coins = coins - coinno;
                PlayerPrefs.SetInt("Coins", coins);
                PlayerPrefs.SetString("Has" + carnumber, "Yes");
                PlayerPrefs.Save();
                pricelist[carnumber].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Select";
                if (carnumber == 1)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100, (bool successs) => { });
                }
                if (carnumber == 2)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100, (bool successs) => { });
                }
                if (carnumber == 3)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100, (bool successs) => { });
                }
                if (carnumber == 4)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100, (bool successs) => { });
                }
                if (carnumber == 5)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100, (bool successs) => { });
                }
                if (carnumber == 6)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_6", 100, (bool successs) => { });
                }
                if (carnumber == 7)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_7", 100, (bool successs) => { });
                }
                if (carnumber == 8)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_8", 100, (bool successs) => { });
                }
                if (carnumber == 9)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_9", 100, (bool successs) => { });
                }
            }
            else
            {
                // With too few coins the not-enough dialog opens and nothing is charged.
                notenough.SetActive(true);
            }
        }
        else if (pricelist[carnumber].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text == "Select")
        {
            // Saves the choice, then makes this the only panel labelled Selected, with its button
            // disabled; other panels lose any Selected label and get their buttons enabled, but
            // keep Buy or Service labels.
            PlayerPrefs.SetInt("SelectedCar", carnumber);
            PlayerPrefs.Save();
            for (int a = 0; a < pricelist.Length; a++)
            {
                if (a == carnumber)
                {
                    pricelist[a].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Selected";
                    pricelist[a].transform.GetChild(0).GetComponent<Button>().interactable = false;
                }
                else
                {
                    if (pricelist[a].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text == "Selected")
                    {
                        pricelist[a].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Select";
                    }
                    pricelist[a].transform.GetChild(0).GetComponent<Button>().interactable = true;
                }
            }
        }
        else if(pricelist[carnumber].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text == "Service")
        {
            // Remembers which car to repair; the pay option is enabled only with at least 3000
            // coins, while the ad option depends on a loaded video.
            servicecarnum = carnumber;
            if(PlayerPrefs.GetInt("Coins") < 3000)
            {
                pay3.interactable = false;
            }
            else
            {
                pay3.interactable = true;
            }
            serviceui.SetActive(true);
        }
    }
    public void closeserviceclk()
    {
        serviceui.SetActive(false);
    }
    public void closenotenoughclk()
    {
        notenough.SetActive(false);
    }
    /// <summary>
    /// Charges 3000 coins, resets the remembered car's damage to 0 and relabels it Select; with
    /// fewer coins nothing happens.
    /// </summary>
    public void payserviceclk()
    {
        int coin = PlayerPrefs.GetInt("Coins");
        if (coin - 3000 >= 0)
        {
            coin = coin - 3000;
            PlayerPrefs.SetInt("Coins", coin);
            PlayerPrefs.Save();
            serviceui.SetActive(false);
            PlayerPrefs.SetFloat("Damage" + servicecarnum, 0);
            PlayerPrefs.Save();
            pricelist[servicecarnum].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Select";
            pricelist[servicecarnum].transform.GetChild(3).GetComponent<Slider>().value = 0;
            pricelist[servicecarnum].transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(Color.green, Color.red, 0 / 10);
        }
    }
    /// <summary>
    /// Track indexes are kept within 0 to 3, and Update shows the matching panels.
    /// </summary>
    public void trightarrowclk()
    {
        if(tracknum < 3)
        {
            tracknum++;
        }
    }
    public void tleftarrowclk()
    {
        if(tracknum > 0)
        {
            tracknum--;
        }
    }
    /// <summary>
    /// Stores the track and labels only its select button Selected and disabled; all others become
    /// Select and enabled.
    /// </summary>
    public void selecttrackclk(int tracknumber)
    {
        PlayerPrefs.SetInt("SelectedTrack", tracknumber);
        PlayerPrefs.Save();
        for (int a = 0; a < selectlist.Length; a++)
        {
            if (a == tracknumber)
            {
                selectlist[a].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Selected";
                selectlist[a].transform.GetChild(0).GetComponent<Button>().interactable = false;
            }
            else
            {
                selectlist[a].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Select";
                selectlist[a].transform.GetChild(0).GetComponent<Button>().interactable = true;
            }
        }
    }
}
