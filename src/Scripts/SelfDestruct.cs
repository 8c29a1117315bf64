using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float LifeTime;
    public float elapsed;

    // Use this for initialization
    void Start()
    {
        elapsed = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed > LifeTime)
            Destroy(gameObject);
    }
}
