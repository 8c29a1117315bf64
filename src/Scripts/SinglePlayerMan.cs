/*
 * Sets up this car as the single human player when the race starts, and reacts to trigger hits
 * while racing. Start reads the chosen lap count from PlayerPrefs, tags the car, turns on its
 * cameras and connects the Reset button to the progress tracker. OnTriggerEnter matches colliders
 * by name. Pickups enable UI buttons wired to the car controller, hazards call its slowdown
 * methods, and "Cube" adds saved damage. After gameoverrr sets gameb, pickups stop arming buttons,
 * but hazards still apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePlayerMan : MonoBehaviour
{
    /// <summary>
    /// Set only by gameoverrr and never cleared here, so once set it blocks pickups for the rest of
    /// the race.
    /// </summary>
    bool gameb;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().laps = PlayerPrefs.GetInt("SelectedLap");
        gameObject.tag = "Player";
        transform.GetChild(0).GetComponent<Camera>().enabled = true;
        // Children are reached by index, so this relies on the order of children in the hierarchy.
        transform.GetChild(1).tag = "CPlayer";
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(3).GetComponent<Camera>().enabled = true;
        transform.GetChild(4).GetComponent<MeshRenderer>().material.color = Color.green;
        // Detaching comes last because removing child 0 shifts every later child's index down by
        // one.
        transform.GetChild(0).parent = null;
        GameObject.Find("Reset").GetComponent<Button>().onClick.AddListener(GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().resetcar);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void gameoverrr()
    {
        gameb = true;
        GameObject.Find("positionfinder").GetComponent<singlepositionfinder>().overandout();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "nitro" && !gameb)
        {
            GameObject.Find("Nitrobtn").GetComponent<Button>().onClick.AddListener(GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().nitros);
            GameObject.Find("Nitrobtn").GetComponent<Button>().interactable = true;
        }
        if (other.name == "spike" && !gameb)
        {
            GameObject.Find("Spikebtn").GetComponent<Button>().onClick.AddListener(GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().spikes);
            GameObject.Find("Spikebtn").GetComponent<Button>().interactable = true;
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().spike = false;
        }
        if (other.name == "spikeeee(Clone)")
        {
            Debug.Log("Slow down");
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().repair = false;
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().puncture();
            Destroy(other.gameObject);
        }
        if (other.name == "Bombee(Clone)")
        {
            Debug.Log("Slow down");
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().hawama();
            // Unlike the spike, the bomb object stays for one second before it is destroyed.
            Destroy(other.gameObject,1);
        }
        if(other.name == "Cube")
        {
            int car = PlayerPrefs.GetInt("SelectedCar");
            // A missing key reads as 0, so the first hit stores 0.5. If car 2 has 1.0 saved under
            // "Damage2", it becomes 1.5.
            float damage = PlayerPrefs.GetFloat("Damage" + car);
            damage += 0.5f;
            PlayerPrefs.SetFloat("Damage" + car, damage);
            PlayerPrefs.Save();
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().repair = true;
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().puncture();
        }
        if (other.name == "bomb" && !gameb)
        {
            GameObject.Find("Bombbtn").GetComponent<Button>().onClick.AddListener(GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().bombs);
            GameObject.Find("Bombbtn").GetComponent<Button>().interactable = true;
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().bomb = false;
        }
    }
}
