/*
 * Runs the race HUD for the local player and decides when the race ends. Each frame Update
 * rebuilds the list of cars from the "MPlayer" and "Player" tags, sorts the cars by waypoint
 * progress, and writes time, speed, position and lap text. When the local car's lap count passes
 * the target, Update calls that car's MultiManager, which comes back to overandout. overandout
 * acts only once, guarded by overb: it shows an ad, saves the play count and coins, and fills the
 * results table from the sorted list. Pause and game over share the Pause panel and its Restart
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.SceneManagement;
using GooglePlayGames;
public class positionfinder : MonoBehaviour {
	public int laps=1;
	GameObject[] players;
	public Text distance;
	public static positionfinder _pf;
	float distancetr;
	GameObject dash;
	GameObject pause;
	GameObject coin,coint;
	bool overb;
	GoogleMobileAds.Api.InterstitialAd iad;
	float starttime;
	/// <summary>
	/// Keeps the first instance as the shared _pf; any later one destroys itself and its object.
	/// </summary>
	void Awake () {
		if (!_pf)
		{
			_pf = this;
		}
		else
		{
			Destroy(gameObject);
			Destroy(this);
		}

	}
	void Start () {
		starttime = Time.time;
		GameObject.Find ("Main Menu").GetComponent<Button> ().onClick.AddListener (Menubtn);
		GameObject.Find ("Pausebtn").GetComponent<Button> ().onClick.AddListener (pauseandout);
		pause = GameObject.Find ("Pause");
		pause.SetActive (false);
		dash = GameObject.Find("Dashboard");
		// Expects a car tagged "Player" to exist here; laps comes from that car's tracker, which
		// MultiManager sets from the synced lap choice.
		laps = GameObject.FindGameObjectWithTag ("Player").GetComponent<WaypointProgressTracker>().laps;
		requestiad ();
	}
	public void requestiad(){
		string aid = "YOUR_AD_UNIT_ID";
		iad = new GoogleMobileAds.Api.InterstitialAd (aid);
		GoogleMobileAds.Api.AdRequest build = new GoogleMobileAds.Api.AdRequest.Builder ().Build ();
		iad.LoadAd (build);
	}
	void Update () {
		float t = Time.time - starttime;
		// For t = 125.4 seconds this gives "2" and "5", shown as "2:5".
		string min = ((int)t / 60).ToString ();
		string sec = (t % 60f).ToString("F0");
		if (!overb) {
			GameObject.Find ("Timet").GetComponent<Text> ().text = min+":"+sec;
		}
		// Refills the nitro bar a little each frame; the Image clamps fillAmount to 0..1.
		GameObject.Find ("Nitrobar").GetComponent<Image>().fillAmount+=0.0005f;
		GameObject[] others = GameObject.FindGameObjectsWithTag ("MPlayer");
		players = new GameObject[others.Length + 1];
		for (int i = 0; i < others.Length; i++)
		{
			players[i] = others[i];
		}
		// The local car takes the last slot, so the array holds every car before sorting.
		players [players.Length-1] = GameObject.FindGameObjectWithTag ("Player");
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		// Multiplies by 1.609344, the miles-to-kilometres factor, then floors the result for the
		// "KMH" label.
		float kmh = player.GetComponent<CarControllerM>().CurrentSpeed * 1.609344f;
		GameObject.Find ("speedt").GetComponent<Text> ().text = Mathf.Floor(kmh).ToString() + " KMH";
		// Bubble sort by descending progressDistance, so index 0 is the leader and the local car's
		// index + 1 is its place.
		for (int i = 0; i < players.Length; i++) {
			for (int j = 0; j < players.Length-1;  j++) {
				if (players [j].GetComponent<WaypointProgressTracker> ().progressDistance < players [j + 1].GetComponent<WaypointProgressTracker> ().progressDistance) {
					GameObject temp = players [j];
					players [j] = players [j + 1];
					players [j + 1] = temp;
				}
			}
		}

		for (int i = 0; i < players.Length; i++) {
			if (players [i].tag == "Player") {
				if (!overb) {
					GameObject.Find ("POS").GetComponent<Text> ().text = (i + 1).ToString () + "/" + players.Length.ToString () + " Pos";
				}
				distancetr = players[i].GetComponent<WaypointProgressTracker> ().progressDistance;
				// Each scene divides by its own lap length. In "cars", a progress of 1500 gives
				// 1500 / 1040 = 1.44, which rounds up to 2 and shows as "2/1 Lap" when laps = 1;
				// since 2 > 1, the race ends.
				if (SceneManager.GetActiveScene ().name == "cars") {
					float dist = distancetr / 1040f;
					int ceil = Mathf.CeilToInt (dist);
					if (!overb) {
						GameObject.Find ("Lap").GetComponent<Text> ().text = ceil.ToString () + "/" + laps.ToString () + " Lap";
					}
					if (ceil > laps && !overb) {
						players [i].GetComponent<MultiManager> ().gameoverrr ();
					}
				} else if (SceneManager.GetActiveScene ().name == "cars 2") {
					float dist = distancetr / 1700f;
					int ceil = Mathf.CeilToInt (dist);
					if (!overb) {
						GameObject.Find ("Lap").GetComponent<Text> ().text = ceil.ToString () + "/" + laps.ToString () + " Lap";
					}
					if (ceil > laps && !overb) {
						players [i].GetComponent<MultiManager> ().gameoverrr ();
					}
				} else if (SceneManager.GetActiveScene ().name == "cars 3") {
					float dist = distancetr / 2020f;
					int ceil = Mathf.CeilToInt (dist);
					if (!overb) {
						GameObject.Find ("Lap").GetComponent<Text> ().text = ceil.ToString () + "/" + laps.ToString () + " Lap";
					}
					if (ceil > laps && !overb) {
						players [i].GetComponent<MultiManager> ().gameoverrr ();
					}
				} else if (SceneManager.GetActiveScene ().name == "cars 4") {
					float dist = distancetr / 2135f;
					int ceil = Mathf.CeilToInt (dist);
					if (!overb) {
						GameObject.Find ("Lap").GetComponent<Text> ().text = ceil.ToString () + "/" + laps.ToString () + " Lap";
					}
					if (ceil > laps && !overb) {
						players [i].GetComponent<MultiManager> ().gameoverrr ();
					}
				}
			}
		}
	}

	void FixedUpdate(){
	}
    public void overandout()
    {
		if (!overb) {
			overb = true;
			if (iad.IsLoaded ()) {
				iad.Show ();
			}
			int played = PlayerPrefs.GetInt ("Played");
			played++;
			PlayerPrefs.SetInt ("Played", played);
			PlayerPrefs.Save ();
			if (Social.localUser.authenticated) {
				Social.ReportScore (played, "YOUR_LEADERBOARD_ID", (bool success) => {
					Debug.Log ("Score updated");
				});
			}
			// The place is read back from the HUD text: "2/4 Pos" splits to "2/4", then to "2".
			// Places after third earn 1000.
			string pos = GameObject.Find ("POS").GetComponent<Text> ().text;
			string[] splitpos = pos.Split (' ');
			string[] finalpos = splitpos [0].Split ('/');
			int coin;
			if (finalpos [0] == "1") {
				coin = 4000;
			} else if (finalpos [0] == "2") {
				coin = 3000;
			} else if (finalpos [0] == "3") {
				coin = 2000;
			} else {
				coin = 1000;
			}
			int car = PlayerPrefs.GetInt ("SelectedCar");
			// The selected car index adds a bonus, e.g. place 2 with car 1 gives 3000 + 2 * 200 =
			// 3400.
			coin = coin + ((car + 1) * 200);
			pause.SetActive (true);
			GameObject.Find ("Gamest").GetComponent<Text> ().text = "Game Over";
			GameObject.Find ("ResText").GetComponent<Text> ().text = "Restart";
			GameObject.Find ("Restart").GetComponent<Button> ().onClick.AddListener (Restart);
			// The Posi, Name and Time rows are numbered from 1 and follow the sorted order. Only
			// the local car's row shows the coin award, which is also added to the saved coin
			// total.
			for (int j = 0; j < players.Length; j++) {
				GameObject.Find ("Posi" + (j + 1).ToString ()).GetComponent<Text> ().text = (j + 1).ToString ();
				if (players [j].tag == "Player") {
					Debug.Log (players [j].transform.GetChild (4).GetChild (0).GetComponent<Text> ().text);
					GameObject.Find ("Name" + (j + 1).ToString ()).GetComponent<Text> ().text = players [j].transform.GetChild (4).GetChild (0).GetComponent<Text> ().text;
					GameObject.Find ("Time" + (j + 1).ToString ()).GetComponent<Text> ().text = coin.ToString ();
					int coina = PlayerPrefs.GetInt ("Coins");
					coina += coin;
					PlayerPrefs.SetInt ("Coins", coina);
					PlayerPrefs.Save ();
				} else {
					GameObject.Find ("Name" + (j + 1).ToString ()).GetComponent<Text> ().text = players [j].transform.GetChild (5).GetChild (0).GetComponent<Text> ().text;
					GameObject.Find ("Time" + (j + 1).ToString ()).GetComponent<Text> ().text = "-";
				}
			}
		}

    }

	public void pauseandout(){
		Debug.Log ("pause and Out");
		pause.SetActive (true);
		GameObject.Find ("ResText").GetComponent<Text> ().text = "Resume";
		// The shared Restart button is pointed at Resume here, while overandout points it at
		// Restart.
		GameObject.Find ("Restart").GetComponent<Button> ().onClick.AddListener (Resume);
		  GameObject.Find ("Gamest").GetComponent<Text> ().text = "Pause";
	}
	public void Resume(){
		pause.SetActive (false);
	}
	/// <summary>
	/// Stops hosting through the lobby manager, destroys the lobby manager and lobby camera after
	/// one second, and loads scene 0; Menubtn does the same.
	/// </summary>
	public void Restart(){
		GameObject.Find ("LobbyManager").GetComponent<Prototype.NetworkLobby.LobbyManager> ().StopHostClbk ();
		Destroy (GameObject.Find ("LobbyManager"),1f);
		Destroy (GameObject.Find ("Lobby Camera"),1f);
		SceneManager.LoadScene (0);
	}
	public void Menubtn(){
		GameObject.Find ("LobbyManager").GetComponent<Prototype.NetworkLobby.LobbyManager> ().StopHostClbk ();
		Destroy (GameObject.Find ("LobbyManager"),1f);
		Destroy (GameObject.Find ("Lobby Camera"),1f);
		SceneManager.LoadScene (0);
	}
}
