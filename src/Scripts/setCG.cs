using UnityEngine;

public class setCG : MonoBehaviour
{
    public Vector3 CoM;
    public Rigidbody Car;
    public bool rset;
    // Start is called before the first frame update
    void Start()
    {
        CoM = Car.centerOfMass;
    }

    // Update is called once per frame
    void Update()
    {
        if (!rset && Car.centerOfMass != CoM)
        {
            Car.centerOfMass = CoM;
        }
        else if (rset)
        {
            Car.ResetCenterOfMass();
            rset = false;
        }
    }
}
