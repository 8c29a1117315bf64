/*
 * Drives the main menu of a racing game. On start it seeds settings, progress and lap-time records
 * in PlayerPrefs, signs in to the social platform and begins loading a rewarded video ad. Menu
 * buttons call the public handlers, which swap panels and write choices back to PlayerPrefs, the
 * shared store that later steps and other scenes read. The flow runs from the main panel to the
 * car, track and lap panels: single-player ends on the lap panel and loads a race, while
 * multi-player loads scene 2 right after the track choice. Update redraws the coin count and the
 * car carousel every frame from carnums and the saved ownership flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class Splashcontroller : MonoBehaviour 
{
	private bool execute = true;

	/// <summary>
	/// Shared rewarded-video instance. Start subscribes its three events and OnDestroy removes
	/// them, and each close, failure or reward calls requestread to load the next video.
	/// </summary>
	private RewardBasedVideoAd readv;
	public GameObject logo;
	public Image logoback;
	public GameObject seti;
	public GameObject info;
	public GameObject exit;
	public GameObject helpui;
	public GameObject inappui;
	/// <summary>
	/// These are paired toggles: the current choice is made non-interactable and the other options
	/// interactable, so the disabled button marks what is selected.
	/// </summary>
	public Button low, med, high, tilt, wheel, ons, offs;
	/// <summary>
	/// scars and pricelist are indexed by car number 0 to 9, so both need at least ten entries;
	/// each pricelist entry carries a Text whose content buybtnclk parses as the price.
	/// </summary>
	public GameObject[] scars;
	public InputField pname;
	public Text coint;
	public GameObject mainpanel, carpanel, trackpanel, lappanel;
	/// <summary>
	/// lsp, ltp and llp are switched on with the car, track and lap panels and stay on while the
	/// store overlay hides those panels, so inappclose can tell which step to return to; lmp is
	/// switched on with the main panel.
	/// </summary>
	public GameObject lmp, lsp, ltp, llp;
	/// <summary>
	/// Index of the car shown in the carousel, kept within 0 to 9; it is saved as SelectedCar only
	/// when nextbtnclk runs.
	/// </summary>
	int carnums;
	public GameObject[] pricelist;
	public GameObject buybtn,nextbtn,coinimg;
	/// <summary>
	/// trackbtns holds one button per track 0 to 3, lapbtns one per lap count 1 to 4 at index count
	/// minus one, and laptts shows the four stored times of the selected track.
	/// </summary>
	public Button[] trackbtns;
	public Button[] lapbtns;
	public Text[] laptts;
	public GameObject coingetui;
	public Text coinerant;
	/// <summary>
	/// Index 0 receives the heading and index 1 the reason text of a failed purchase.
	/// </summary>
	public Text[] coinheadfail;
	public GameObject review;

	void Start ()
    {
		// Makes Play Games the Social backend, so the Social sign-in, leaderboard, achievement and
		// progress calls in this class go through it.
		GooglePlayGames.PlayGamesPlatform.Activate();
		Adsdisplay._ads.hidead();
		readv = RewardBasedVideoAd.Instance;

		readv.OnAdClosed += HandleRewardBasedVideoClosed;
		readv.OnAdRewarded += HandleRewardBasedVideoRewarded;
		readv.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;

		// On the first run the Set key is absent. This block writes default settings, 1000
		// starting coins, ownership of car 0 only, zero damage for cars 0 to 9, and a 0:0 time for
		// each lap count 1 to 4 on tracks 0 to 3. It also writes Set2, so the next block skips.
		if (!PlayerPrefs.HasKey("Set")) {
			PlayerPrefs.SetString("PlayerName", "Noobie");
			PlayerPrefs.SetString ("Sound", "Yes");
			PlayerPrefs.SetString ("Steering", "Tilt");
			PlayerPrefs.SetString ("Graphics", "High");
			PlayerPrefs.SetInt ("Coins", 1000);
			PlayerPrefs.SetInt("SelectedCar", 0);
			PlayerPrefs.SetInt ("SelectedTrack", 0);
			PlayerPrefs.SetInt ("SelectedLap", 1);
			PlayerPrefs.SetInt ("Laps", 1);
			PlayerPrefs.SetString ("Has0", "Yes");
			PlayerPrefs.SetString ("Has1", "No");
			PlayerPrefs.SetString ("Has2", "No");
			PlayerPrefs.SetString ("Has3", "No");
			PlayerPrefs.SetString ("Has4", "No");
			PlayerPrefs.SetString ("Has5", "No");
			PlayerPrefs.SetString ("Has6", "No");
			PlayerPrefs.SetString ("Has7", "No");
			PlayerPrefs.SetString ("Has8", "No");
			PlayerPrefs.SetString ("Has9", "No");

			PlayerPrefs.SetFloat ("Damage0", 0);
			PlayerPrefs.SetFloat ("Damage1", 0);
			PlayerPrefs.SetFloat ("Damage2", 0);
			PlayerPrefs.SetFloat ("Damage3", 0);
			PlayerPrefs.SetFloat ("Damage4", 0);
			PlayerPrefs.SetFloat ("Damage5", 0);
			PlayerPrefs.SetFloat ("Damage6", 0);
			PlayerPrefs.SetFloat ("Damage7", 0);
			PlayerPrefs.SetFloat ("Damage8", 0);
			PlayerPrefs.SetFloat ("Damage9", 0);
			PlayerPrefs.SetInt("Played",0);
			PlayerPrefs.SetString ("Set", "Yes");
			PlayerPrefs.SetString ("Set2", "Yes");
			PlayerPrefs.SetString ("0lap1", "0:0");
			PlayerPrefs.SetString ("0lap2", "0:0");
			PlayerPrefs.SetString ("0lap3", "0:0");
			PlayerPrefs.SetString ("0lap4", "0:0");

			PlayerPrefs.SetString ("1lap1", "0:0");
			PlayerPrefs.SetString ("1lap2", "0:0");
			PlayerPrefs.SetString ("1lap3", "0:0");
			PlayerPrefs.SetString ("1lap4", "0:0");

			PlayerPrefs.SetString ("2lap1", "0:0");
			PlayerPrefs.SetString ("2lap2", "0:0");
			PlayerPrefs.SetString ("2lap3", "0:0");
			PlayerPrefs.SetString ("2lap4", "0:0");

			PlayerPrefs.SetString ("3lap1", "0:0");
			PlayerPrefs.SetString ("3lap2", "0:0");
			PlayerPrefs.SetString ("3lap3", "0:0");
			PlayerPrefs.SetString ("3lap4", "0:0");

			PlayerPrefs.Save ();
		}

		// A store that has Set but no Set2 gets only the lap-time keys. Each key is the track
		// digit, then lap and the lap count; for example, 2lap3 is track 2 with three laps.
		if (PlayerPrefs.HasKey ("Set") && !PlayerPrefs.HasKey ("Set2")) {
			PlayerPrefs.SetString ("0lap1", "0:0");
			PlayerPrefs.SetString ("0lap2", "0:0");
			PlayerPrefs.SetString ("0lap3", "0:0");
			PlayerPrefs.SetString ("0lap4", "0:0");

			PlayerPrefs.SetString ("1lap1", "0:0");
			PlayerPrefs.SetString ("1lap2", "0:0");
			PlayerPrefs.SetString ("1lap3", "0:0");
			PlayerPrefs.SetString ("1lap4", "0:0");

			PlayerPrefs.SetString ("2lap1", "0:0");
			PlayerPrefs.SetString ("2lap2", "0:0");
			PlayerPrefs.SetString ("2lap3", "0:0");
			PlayerPrefs.SetString ("2lap4", "0:0");

			PlayerPrefs.SetString ("3lap1", "0:0");
			PlayerPrefs.SetString ("3lap2", "0:0");
			PlayerPrefs.SetString ("3lap3", "0:0");
			PlayerPrefs.SetString ("3lap4", "0:0");
			PlayerPrefs.SetString ("Set2", "Yes");
			PlayerPrefs.Save ();
		}

		// Sign-in is requested only when the user is not yet authenticated, and the callback logs
		// the same message whether success is true or false.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) =>{
				Debug.Log("Login successfully");
			});
		}   
		// This is the same carousel pass that Update runs, done once here so the first frame
		// already shows the saved car with either its price and the buy button or the next button.
		carnums = PlayerPrefs.GetInt ("SelectedCar");
		for (int i = 0; i <= 9; i++) {
			if (carnums == i) {
				scars [i].SetActive (true);
				if (PlayerPrefs.GetString ("Has" + i) == "No") {
					coinimg.SetActive (true);
					pricelist [i].SetActive (true);
					nextbtn.SetActive (false);
					buybtn.SetActive (true);
				} else {
					coinimg.SetActive (false);
					pricelist [i].SetActive (false);
					buybtn.SetActive (false);
					nextbtn.SetActive (true);
				}
			} else {
				scars [i].SetActive (false);
			}
		}
		// Starts loading the first rewarded video; Watchclk shows one only after it has loaded.
		requestread ();

		// Highlights the saved track's button; a value outside 0 to 3 selects nothing.
		switch (PlayerPrefs.GetInt ("SelectedTrack")) {
		case 0:
			trackbtns [0].Select ();
			break;
		case 1:
			trackbtns [1].Select ();
			break;
		case 2:
			trackbtns [2].Select ();
			break;
		case 3:
			trackbtns [3].Select ();
			break;
		default:
			break;
		}
		// With Later unset, GetInt returns 0 and the modulus is 3, so the review prompt shows at
		// plays 3, 6, 9 and so on. Each laterclk raises the modulus; with Later at 1, it shows at
		// plays 4, 8 and so on. The played >= 2 test keeps play 0 from matching, and any Review
		// key stops the prompt.
		int played = PlayerPrefs.GetInt ("Played");
		if (played % (3+PlayerPrefs.GetInt ("Later")) == 0 && !PlayerPrefs.HasKey ("Review") && played >= 2) {
			review.SetActive (true);
		}
	}
	
	/// <summary>
	/// Unsubscribes from the shared ad instance so its events no longer call handlers on this
	/// destroyed menu.
	/// </summary>
	void OnDestroy ()
	{
		readv.OnAdClosed -= HandleRewardBasedVideoClosed;
		readv.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		readv.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
	}
	// Update is called once per frame
	void Update ()
    {

		// GetKey is true on every frame the key is held, which only re-activates the already open
		// exit dialog; on Android the back button arrives as Escape.
		if (Input.GetKey(KeyCode.Escape))
		{
			exit.SetActive (true);
		}

		// Puts the saved name into the field only while the field reads Noobie, so typing is not
		// overwritten unless the player types that exact name.
		if (pname.text == "Noobie") {
			if (PlayerPrefs.GetString ("PlayerName") != "Noobie") {
				pname.text = PlayerPrefs.GetString ("PlayerName");
			}
		}
        // Redrawn every frame, so coin changes from purchases, rewards or buying a car appear
        // without an explicit refresh.
        coint.text = PlayerPrefs.GetInt("Coins").ToString();
		// Shows only the car at carnums and also hides the other cars' prices, which Start does
		// not. The arrow buttons only change carnums, so the new car appears here on the next
		// frame.
		for (int i = 0; i <= 9; i++) {
			if (carnums == i) {
				scars [i].SetActive (true);
				if (PlayerPrefs.GetString ("Has" + i) == "No") {
					coinimg.SetActive (true);
					pricelist [i].SetActive (true);
					nextbtn.SetActive (false);
					buybtn.SetActive (true);
				} else {
					coinimg.SetActive (false);
					pricelist [i].SetActive (false);
					buybtn.SetActive (false);
					nextbtn.SetActive (true);
				}
			} else {
				scars [i].SetActive (false);
				pricelist [i].SetActive (false);
			}
		}

	}
    /// <summary>
    /// Saves whatever the field holds, an empty string included, as PlayerName.
    /// </summary>
    public void nameendedit()
    {
        PlayerPrefs.SetString("PlayerName", pname.text);
        PlayerPrefs.Save();
    }
	public void exityesclk()
	{
		Application.Quit ();
	}
	public void exitnoclk()
	{
		exit.SetActive(false);
	}
	public void leaderclk()
	{
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		}
	}
	public void achieveclk()
	{
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		}
	}
	public void helpclk()
	{
		helpui.SetActive (true);
	}
	public void closehelpclk()
	{
		helpui.SetActive (false);
	}
	/// <summary>
	/// Syncs the toggle buttons to the saved values before settings appear, and hides the other
	/// overlays so only one shows.
	/// </summary>
	public void setingbtnclk()
	{
		setingset ();
		seti.SetActive (true);
		mainpanel.SetActive (false);
		lsp.SetActive (false);
		inappui.SetActive (false);
		info.SetActive (false);
	}
	public void closeseticlk()
	{
		seti.SetActive (false);
		mainpanel.SetActive (true);
	}
	public void infoclk()
	{
		info.SetActive (true);
		mainpanel.SetActive (false);
		seti.SetActive (false);
		lsp.SetActive (false);
		inappui.SetActive (false);
	}
	public void closeinfoclk()
	{
		info.SetActive (false);
		mainpanel.SetActive (true);
	}
	/// <summary>
	/// btn must be exactly Low, Medium or High; any other string changes nothing. The three choices
	/// map to quality-level indices 0, 3 and 5 in the project's quality list.
	/// </summary>
	public void qualitybtnsclk(string btn)
	{
		if (btn == "Low") {
			QualitySettings.SetQualityLevel (0);
			low.interactable = false;
			med.interactable = true;
			high.interactable = true;
			PlayerPrefs.SetString ("Graphics", "Low");
			PlayerPrefs.Save ();
		} else if (btn == "Medium") {
			QualitySettings.SetQualityLevel(3);
			low.interactable = true;
			med.interactable = false;
			high.interactable = true;
			PlayerPrefs.SetString ("Graphics", "Medium");
			PlayerPrefs.Save ();
		} else if (btn == "High") {
			QualitySettings.SetQualityLevel (5);
			low.interactable = true;
			med.interactable = true;
			high.interactable = false;
			PlayerPrefs.SetString ("Graphics", "High");
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// Sound is switched through the global AudioListener volume, and the choice is saved for
	/// setingset to read.
	/// </summary>
	public void onsclk()
	{
		AudioListener.volume = 1;
		PlayerPrefs.SetString ("Sound", "Yes");
		PlayerPrefs.Save ();
		ons.interactable = false;
		offs.interactable = true;
	}
	public void offsclk()
	{
		AudioListener.volume = 0;
		PlayerPrefs.SetString ("Sound", "No");
		PlayerPrefs.Save ();
		offs.interactable = false;
		ons.interactable = true;
	}
	public void tiltclk()
	{
		PlayerPrefs.SetString ("Steering", "Tilt");
		PlayerPrefs.Save ();
		tilt.interactable = false;
		wheel.interactable = true;
	}
	public void wheelclk()
	{
		PlayerPrefs.SetString ("Steering", "Wheel");
		PlayerPrefs.Save ();
		wheel.interactable = false;
		tilt.interactable = true;
	}
	/// <summary>
	/// Reads the saved choices back into the button states; an unrecognised Steering or Graphics
	/// value leaves those buttons as they were.
	/// </summary>
	public void setingset()
	{
		if (PlayerPrefs.GetString ("Sound") == "Yes") {
			ons.interactable = false;
			offs.interactable = true;
		} else {
			offs.interactable = false;
			ons.interactable = true;
		}
		if (PlayerPrefs.GetString ("Steering") == "Tilt") {
			tilt.interactable = false;
			wheel.interactable = true;
		} else if (PlayerPrefs.GetString ("Steering") == "Wheel") {
			wheel.interactable = false;
			tilt.interactable = true;
		}
		if (PlayerPrefs.GetString ("Graphics") == "Low") {
			low.interactable = false;
			med.interactable = true;
			high.interactable = true;
		} else if (PlayerPrefs.GetString ("Graphics") == "Medium") {
			med.interactable = false;
			low.interactable = true;
			high.interactable = true;
		} else if (PlayerPrefs.GetString ("Graphics") == "High") {
			high.interactable = false;
			low.interactable = true;
			med.interactable = true;
		}
	}
	/// <summary>
	/// Stores the mode in SM, which trackclk and tracktolapclk read to decide whether the lap step
	/// follows; both modes open the same car panel.
	/// </summary>
	public void singleplayerclk()
	{
		PlayerPrefs.SetString ("SM", "Single");
		PlayerPrefs.Save ();
		mainpanel.SetActive (false);
		carpanel.SetActive (true);
		lmp.SetActive (false);
		lsp.SetActive (true);
	}
	public void Multiplayerclk()
	{
		PlayerPrefs.SetString ("SM", "Multi");
		PlayerPrefs.Save ();
		mainpanel.SetActive (false);
		carpanel.SetActive (true);
		lmp.SetActive (false);
		lsp.SetActive (true);
	}
	public void facebookclk()
	{

		Application.OpenURL ("https://www.facebook.com/Mini-Racing-Mania-642505492626077/?ref=aymt_homepage_panel");

	}
	public void twitterclk()
	{

		Application.OpenURL ("https://twitter.com/example_dev");

	}
	public void ratebtnclk()
	{

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.cyvivio.miniracingmania");

	}
	/// <summary>
	/// Kept within 0 to 9 to match the ten-entry carousel arrays.
	/// </summary>
	public void rightclk()
    {
		if (carnums < 9) {
			carnums++;
		}
	}
	public void leftclk()
    {
		if (carnums > 0) {
			carnums--;
		}
	}
	public void lspbackclk()
    {
		mainpanel.SetActive (true);
		carpanel.SetActive (false);
		lmp.SetActive (true);
		lsp.SetActive (false);
	}
	/// <summary>
	/// Returns from the track step to the car step.
	/// </summary>
	public void ltpbackclk()
    {

		trackpanel.SetActive (false);
		ltp.SetActive (false);
		mainpanel.SetActive (false);
		carpanel.SetActive (true);
		lmp.SetActive (false);
		lsp.SetActive (true);
		trackpanel.SetActive (false);
		ltp.SetActive (false);

	}
	/// <summary>
	/// Hides the menu panels but leaves lsp, ltp and llp as they are, so inappclose can restore the
	/// step that was open.
	/// </summary>
	public void inappclk()
    {
		inappui.SetActive (true);
		mainpanel.SetActive (false);
		carpanel.SetActive (false);
		trackpanel.SetActive (false);
		lappanel.SetActive (false);
		seti.SetActive (false);
		info.SetActive (false);
	}
	/// <summary>
	/// Checks the step markers in order car, track, lap and falls back to the main panel when none
	/// is active. Returning to the track or lap step also re-highlights the saved button.
	/// </summary>
	public void inappclose()
	{
		inappui.SetActive (false);

		if (lsp.activeInHierarchy) {
			carpanel.SetActive (true);
		} else if (ltp.activeInHierarchy) {
			trackpanel.SetActive (true);
			switch (PlayerPrefs.GetInt ("SelectedTrack")) {
			case 0:
				trackbtns [0].Select ();
				break;
			case 1:
				trackbtns [1].Select ();
				break;
			case 2:
				trackbtns [2].Select ();
				break;
			case 3:
				trackbtns [3].Select ();
				break;
			default:
				break;
			}
		} else if (llp.activeInHierarchy) {
			lappanel.SetActive (true);

			switch (PlayerPrefs.GetInt ("SelectedLap")) {
			case 1:
				lapbtns [0].Select ();
				break;
			case 2:
				lapbtns [1].Select ();
				break;
			case 3:
				lapbtns [2].Select ();
				break;
			case 4:
				lapbtns [3].Select ();
				break;
			default:
				break;
			}
		} else {
			mainpanel.SetActive (true);
		}
	}
	/// <summary>
	/// Store callback that adds the coin amount tied to the product id, saves it and shows the coin
	/// popup; a null product or an unlisted id changes nothing.
	/// </summary>
	public void PurSuccess(Product product){
		if(product != null){
			switch(product.definition.id){

			
			case "com.cyvivio.miniracingmania.50kcoin":
				Debug.Log("yeay, money!");
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 50000);
				PlayerPrefs.Save ();
				coinerant.text = "50000";
				coingetui.SetActive (true);
				break;
			case "com.cyvivio.miniracingmania.100kcoin":
				Debug.Log("yeay, money!");
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 100000);
				PlayerPrefs.Save ();
				coinerant.text = "100000";
				coingetui.SetActive (true);
				break;
			case "com.cyvivio.miniracingmania.250kcoin":
				Debug.Log("yeay, money!");
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 250000);
				PlayerPrefs.Save ();
				coinerant.text = "250000";
				coingetui.SetActive (true);
				break;
			case "com.cyvivio.miniracingmania.600kcoin":
				Debug.Log("yeay, money!");
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 600000);
				PlayerPrefs.Save ();
				coinerant.text = "600000";
				coingetui.SetActive (true);
				break;
			}
		}
	}
	/// <summary>
	/// Reuses the coin popup to show the failure reason reported by the store.
	/// </summary>
	public void purfailed(Product product, PurchaseFailureReason reason){
		Debug.Log(reason.ToString());
		coinheadfail [0].text = "Purchase Failed !";
		coinheadfail [1].text = reason.ToString ();
		coingetui.SetActive (true);
	}
	/// <summary>
	/// Each call builds a fresh request and loads it into the shared instance. It runs again after
	/// every close, failure and reward, so a video is ready for the next Watchclk.
	/// </summary>
	void requestread()
    {

		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		AdRequest req = new AdRequest.Builder().Build();
		this.readv.LoadAd(req, adUnitId);

    }
	/// <summary>
	/// Does nothing if no video has finished loading.
	/// </summary>
	public void Watchclk()
    {
		if (this.readv.IsLoaded()) {
			this.readv.Show ();
		}
	}
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		requestread ();
	}
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		requestread ();
	}
	/// <summary>
	/// Range with int arguments excludes the upper bound, so the reward is 100 to 399 coins; for
	/// example, a roll of 250 on 1000 coins saves 1250.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		int reward = UnityEngine.Random.Range (100, 400);
		int coins = PlayerPrefs.GetInt ("Coins");
		coins = coins + reward;
		PlayerPrefs.SetInt ("Coins", coins);
		PlayerPrefs.Save ();
		coingetui.SetActive (true);
		coinerant.text = reward.ToString ();
		requestread ();
	}
	public void moreappclk()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=1234567890123456789");
	}
	public void earnclose()
	{
		coingetui.SetActive (false);
	}
	/// <summary>
	/// Buys the shown car only if it is not owned and the player can afford it. The price is parsed
	/// from the car's price label, which must hold a whole number for Convert.ToInt32 not to throw.
	/// For example, 1000 coins and a price of 800 leave 200 and set Has plus the car number to Yes,
	/// and Update then swaps the buy button for next. Cars 1 to 9 also report their achievement at
	/// full progress.
	/// </summary>
	public void buybtnclk()
	{
		if (PlayerPrefs.GetString ("Has" + carnums) == "No") {
			int need = Convert.ToInt32 (pricelist [carnums].GetComponent<Text> ().text);
			if (PlayerPrefs.GetInt ("Coins") - need >= 0) {
				int coins = PlayerPrefs.GetInt ("Coins");
				coins = coins - need;
				PlayerPrefs.SetInt ("Coins", coins);
				PlayerPrefs.SetString ("Has" + carnums, "Yes");
				PlayerPrefs.Save ();
				switch (carnums) {
				case 1:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_1", 100.0f, (bool successs) => {});
					break;
				case 2:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_2", 100.0f, (bool successs) => {});
					break;
				case 3:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_3", 100.0f, (bool successs) => {});
					break;
				case 4:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_4", 100.0f, (bool successs) => {});
					break;
				case 5:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_5", 100.0f, (bool successs) => {});
					break;
				case 6:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_6", 100.0f, (bool successs) => {});
					break;
				case 7:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_7", 100.0f, (bool successs) => {});
					break;
				case 8:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_8", 100.0f, (bool successs) => {});
					break;
				case 9:
					Social.ReportProgress("ACHIEVEMENT_ID_CAR_9", 100.0f, (bool successs) => {});
					break;
				default:
					break;
				}
			}
		}
	}
	/// <summary>
	/// Commits carnums as SelectedCar and moves to the track step; Update shows this button only
	/// for owned cars.
	/// </summary>
	public void nextbtnclk()
	{
		PlayerPrefs.SetInt ("SelectedCar", carnums);
		PlayerPrefs.Save ();
		carpanel.SetActive (false);
		trackpanel.SetActive (true);
		lsp.SetActive (false);
		ltp.SetActive (true);
		switch (PlayerPrefs.GetInt ("SelectedTrack")) {
			case 0:
				trackbtns [0].Select ();
				break;
			case 1:
				trackbtns [1].Select ();
				break;
			case 2:
				trackbtns [2].Select ();
				break;
			case 3:
				trackbtns [3].Select ();
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Only values 0 to 3 are saved; any other value keeps the previous track but still moves on.
	/// Multi mode loads scene 2 directly, and single mode opens the lap step.
	/// </summary>
	public void trackclk(int num)
    {
		switch (num) {
		case 0:
			PlayerPrefs.SetInt ("SelectedTrack", 0);
			PlayerPrefs.Save ();
			break;
		case 1:
			PlayerPrefs.SetInt ("SelectedTrack", 1);
			PlayerPrefs.Save ();
			break;
		case 2:
			PlayerPrefs.SetInt ("SelectedTrack", 2);
			PlayerPrefs.Save ();
			break;
		case 3:
			PlayerPrefs.SetInt ("SelectedTrack", 3);
			PlayerPrefs.Save ();
			break;
		default:
			break;
		}
		if (PlayerPrefs.GetString ("SM") == "Multi") {
			SceneManager.LoadScene (2);
		} else {
			tracktolapclk ();
		}
	}
	/// <summary>
	/// Fills laptts from the keys made of the track digit, lap and the count; track 1, for example,
	/// reads 1lap1 to 1lap4, which Start seeds as 0:0.
	/// </summary>
	public void tracktolapclk()
    {
		if (PlayerPrefs.GetString ("SM") == "Multi") {
			SceneManager.LoadScene (2);
		} else {
			trackpanel.SetActive (false);
			ltp.SetActive (false);
			lappanel.SetActive (true);
			llp.SetActive (true);
			switch (PlayerPrefs.GetInt ("SelectedLap")) {
			case 1:
				lapbtns [0].Select ();
				break;
			case 2:
				lapbtns [1].Select ();
				break;
			case 3:
				lapbtns [2].Select ();
				break;
			case 4:
				lapbtns [3].Select ();
				break;
			default:
				break;
			}
			switch (PlayerPrefs.GetInt ("SelectedTrack")) {
			case 0:
				laptts [0].text = PlayerPrefs.GetString ("0lap1");
				laptts [1].text = PlayerPrefs.GetString ("0lap2");
				laptts [2].text = PlayerPrefs.GetString ("0lap3");
				laptts [3].text = PlayerPrefs.GetString ("0lap4");
				break;
			case 1:
				laptts [0].text = PlayerPrefs.GetString ("1lap1");
				laptts [1].text = PlayerPrefs.GetString ("1lap2");
				laptts [2].text = PlayerPrefs.GetString ("1lap3");
				laptts [3].text = PlayerPrefs.GetString ("1lap4");
				break;
			case 2:
				laptts [0].text = PlayerPrefs.GetString ("2lap1");
				laptts [1].text = PlayerPrefs.GetString ("2lap2");
				laptts [2].text = PlayerPrefs.GetString ("2lap3");
				laptts [3].text = PlayerPrefs.GetString ("2lap4");
				break;
			case 3:
				laptts [0].text = PlayerPrefs.GetString ("3lap1");
				laptts [1].text = PlayerPrefs.GetString ("3lap2");
				laptts [2].text = PlayerPrefs.GetString ("3lap3");
				laptts [3].text = PlayerPrefs.GetString ("3lap4");
				break;
			default:
				break;
			}
		}
	}
	public void llpbackclk()
    {
		lappanel.SetActive (false);
		llp.SetActive (false);
		trackpanel.SetActive (true);
		ltp.SetActive (true);
		switch (PlayerPrefs.GetInt ("SelectedTrack")) {
		case 0:
			trackbtns [0].Select ();
			break;
		case 1:
			trackbtns [1].Select ();
			break;
		case 2:
			trackbtns [2].Select ();
			break;
		case 3:
			trackbtns [3].Select ();
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Saves a lap count of 1 to 4, then loads the race for the saved track through
	/// LoadingScreenManager. Tracks 0, 1, 2 and 3 go to scenes 4, 6, 8 and 10, which is 4 plus
	/// twice the track number.
	/// </summary>
	public void lapclk(int num)
    {
		switch (num) {
		case 1:
			PlayerPrefs.SetInt ("SelectedLap", 1);
			PlayerPrefs.Save ();
			break;
		case 2:
			PlayerPrefs.SetInt ("SelectedLap", 2);
			PlayerPrefs.Save ();
			break;
		case 3:
			PlayerPrefs.SetInt ("SelectedLap", 3);
			PlayerPrefs.Save ();
			break;
		case 4:
			PlayerPrefs.SetInt ("SelectedLap", 4);
			PlayerPrefs.Save ();
			break;
		default:
			break;
		}
		switch (PlayerPrefs.GetInt ("SelectedTrack")) {
		case 0:
			LoadingScreenManager.LoadScene (4);
			break;
		case 1:
			LoadingScreenManager.LoadScene (6);
			break;
		case 2:
			LoadingScreenManager.LoadScene (8);
			break;
		case 3:
			LoadingScreenManager.LoadScene (10);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Uses the same track-to-scene mapping as lapclk and keeps the stored lap count.
	/// </summary>
	public void llpnextclk()
    {
		switch (PlayerPrefs.GetInt ("SelectedTrack")) {
		case 0:
			LoadingScreenManager.LoadScene (4);
			break;
		case 1:
			LoadingScreenManager.LoadScene (6);
			break;
		case 2:
			LoadingScreenManager.LoadScene (8);
			break;
		case 3:
			LoadingScreenManager.LoadScene (10);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Setting Review ends the prompt whatever its value, because Start only checks that the key
	/// exists.
	/// </summary>
	public void Rateclk()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.cyvivio.miniracingmania");
		PlayerPrefs.SetString ("Review", "Yes");
		review.SetActive (false);
	}
	/// <summary>
	/// Each postponement adds one to the modulus Start uses, so prompts come less often; with Later
	/// at 2, the prompt shows only at play counts divisible by 5.
	/// </summary>
	public void laterclk()
	{
		if (PlayerPrefs.HasKey ("Later")) {
			int later = PlayerPrefs.GetInt ("Later");
			later = later + 1;
			PlayerPrefs.SetInt ("Later", later);
		} else {
			PlayerPrefs.SetInt ("Later", 1);
		}
		review.SetActive (false);
	}
}
