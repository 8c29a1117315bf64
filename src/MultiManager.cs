/*
 * Sets up each networked car when it spawns, reacts to pickups and hazards the local car drives
 * into, and spreads the end of a race to every peer. Start branches on isLocalPlayer: the local
 * car gets the "Player" tag, its cameras and its UI, while remote copies get "MPlayer" and lose
 * camera and audio. positionfinder finds cars by these tags. gameoverrr runs overandout locally,
 * then the Command repeats it on the server, which passes it to clients through the ClientRpc.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
public class MultiManager : NetworkBehaviour {
	/// <summary>
	/// Synced from the server, so remote copies show the right name and lap count when Start reads
	/// them.
	/// </summary>
	[SyncVar]
	public string pname="Noobie";
	[SyncVar]
	public int lapsel=1;
	bool gameb;
	void Start()
	{
		if (isLocalPlayer) {
			GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker> ().laps = lapsel;
			gameObject.tag = "Player";
			transform.GetChild (0).GetComponent<Camera> ().enabled = true;
			transform.GetChild (1).tag = "CPlayer";
			transform.GetChild (2).gameObject.SetActive (true);
			transform.GetChild (3).GetComponent<Camera> ().enabled = true;
			transform.GetChild (4).GetComponent<MeshRenderer> ().material.color = Color.green;
			transform.GetChild (5).GetChild (0).GetComponent<Text> ().text = pname;
			// Detaching child 0 stops that camera from inheriting the car's movement.
			transform.GetChild (0).parent = null;
			GameObject.Find ("Reset").GetComponent<Button> ().onClick.AddListener (GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker> ().resetcar);
		} else {
			GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker> ().laps = lapsel;
			transform.GetChild (0).GetComponent<AudioListener> ().enabled = false;
			gameObject.tag = "MPlayer";
			transform.GetChild (0).gameObject.SetActive (false);
			transform.GetChild (0).GetComponent<Camera> ().enabled = false;
			transform.GetChild (1).tag = "MCPlayer";
			transform.GetChild (3).GetComponent<Camera> ().enabled = false;
			transform.GetChild (5).GetChild (0).GetComponent<Text> ().text = pname;
		}
	}
	void Update () 
	{
	}

	public void gameoverrr(){
		// gameb stops later pickups from enabling item buttons once this car has finished.
		gameb = true;
		GameObject.Find ("positionfinder").GetComponent<positionfinder> ().overandout ();
		Cmdgameover ();
	}

	[Command]
	public void Cmdgameover(){
		GameObject.Find ("positionfinder").GetComponent<positionfinder> ().overandout ();
		Rpcgameover ();
	}

	[ClientRpc]
	public void Rpcgameover(){
		GameObject.Find ("positionfinder").GetComponent<positionfinder> ().overandout ();
	}
	void OnTriggerEnter(Collider other){
		// Only the local car reacts, so each collision is handled on the machine that owns the
		// car.
		if (isLocalPlayer) {
			Debug.Log (other.name);
			if (other.name == "nitro" && !gameb) {
				GameObject.Find ("Nitrobtn").GetComponent<Button> ().onClick.AddListener (GetComponent<CarControllerM> ().nitros);
				GameObject.Find ("Nitrobtn").GetComponent<Button> ().interactable = true;
			}
			if(other.name=="spike" && !gameb){
				GameObject.Find ("Spikebtn").GetComponent<Button> ().onClick.AddListener (GetComponent<CarControllerM>().spikes);
				GameObject.Find ("Spikebtn").GetComponent<Button> ().interactable = true;
				GetComponent<CarControllerM> ().spike = false;
			}
			// Names ending in "(Clone)" match spawned copies of the spike and bomb objects, which
			// are removed after they hit this car; the bomb stays for one second first.
			if(other.name=="spikeeee(Clone)"){
				Debug.Log ("Slow down");
				GetComponent<CarControllerM> ().repair = false;
				GetComponent<CarControllerM> ().puncture ();
				Destroy (other.gameObject);
			}
			if(other.name=="Bombee(Clone)"){
				Debug.Log ("Slow down");
				GetComponent<CarControllerM> ().hawama ();
				Destroy (other.gameObject,1f);
			}
			if(other.name=="Cube"){
				// Damage is stored per car index, e.g. car 2 at 0.3 is saved as 0.4 under
				// "Damage2".
				int car = PlayerPrefs.GetInt ("SelectedCar");
				float damage = PlayerPrefs.GetFloat ("Damage" + car);
				damage += 0.1f;
				PlayerPrefs.SetFloat ("Damage" + car, damage);
				PlayerPrefs.Save ();
				// The repair flag is set before puncture() here and in the spike case, so puncture
				// sees the value chosen for each.
				GetComponent<CarControllerM> ().repair = true;
				GetComponent<CarControllerM> ().puncture ();
			}
			if(other.name=="bomb" && !gameb){
				GameObject.Find ("Bombbtn").GetComponent<Button> ().onClick.AddListener (GetComponent<CarControllerM>().bombs);
				GameObject.Find ("Bombbtn").GetComponent<Button> ().interactable = true;
				GetComponent<CarControllerM> ().bomb = false;
			}
		}
	}
}
