using UnityEngine;

/// <summary>
/// Spawns the saved car at playerpos and a random car at each of the other positions.
/// </summary>
public class SinglePlayerSpawn : MonoBehaviour
{
    public GameObject[] scars;
    public Transform playerpos;
    public Transform[] otherpos;
    public GameObject[] aicars;
    // Start is called before the first frame update
    void Start()
    {
        int car = PlayerPrefs.GetInt("SelectedCar");
        Instantiate(scars[car], playerpos.position, playerpos.rotation);
        for(int a = 0; a < otherpos.Length; a++)
        {
            // The int overload excludes 4, so only aicars[0] to aicars[3] are used; the array
            // needs at least 4 entries.
            Instantiate(aicars[Random.Range(0, 4)], otherpos[a].position, otherpos[a].rotation);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
