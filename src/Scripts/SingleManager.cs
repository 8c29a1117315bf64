/*
 * Counts the time since the last reset. When this car's trigger touches one of four named ground
 * objects after more than 5 seconds, the car is reset through its WaypointProgressTracker; spawned
 * spike clones it touches are removed at once and bomb clones after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleManager : MonoBehaviour
{
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so each ground name is paired with its own 5-second check,
    /// and setting timer back to 0 keeps resets at least 5 seconds apart.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Cube" && timer > 5 || other.name == "Uneven_Ground_Dirt" && timer > 5 || other.name == "Tile_Area2"
            && timer > 5 || other.name == "GrassTile" && timer > 5)
        {
            timer = 0;
            Debug.Log("Cube AI");
            GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().resetcar();
        }

        if (other.name == "spikeeee(Clone)")
        {
            Debug.Log("Slow down");
            Destroy(other.gameObject);
        }

        if (other.name == "Bombee(Clone)")
        {
            Debug.Log("Slow down");
            Destroy(other.gameObject,1);
        }

    }
   
}
