// The example's part of Unity's wheel physics and of whoever is at the wheel: a car keeps to its track's route,
// gains speed from its throttle (the player's from `drive`, a steady one for the others) and loses it to drag;
// its wheels turn with its speed and slip while it speeds up hard from a standstill.
// When another player's car has driven its laps, this plays that player's side: it calls the car's Cmdgameover().
using UnityEngine;
using UnityStandardAssets.Utility;

public class CarPhysics : MonoBehaviour
{
    public static float input;
    public float throttle;
    public WheelCollider[] wheels;
    bool finished;

    void FixedUpdate()
    {
        var route = GetComponent<WaypointProgressTracker>();
        var body = GetComponent<Rigidbody>();
        float th = tag == "Player" ? input : throttle;
        Vector3 p = transform.position, v = body.velocity;
        float along = route.progressDistance + Vector3.Dot(p - route.GetRoutePoint(route.progressDistance), route.GetRouteDirection(route.progressDistance));
        Vector3 on = route.GetRoutePoint(along), dir = route.GetRouteDirection(along);
        transform.position = new Vector3(on.x, p.y, on.z);
        transform.rotation = Quaternion.LookRotation(dir);
        float speed = new Vector3(v.x, 0, v.z).magnitude;
        bool grounded = p.y < 0.01f;
        if (grounded) speed = Mathf.Max(0, speed + (th * 10f - speed * 0.2f) * Time.fixedDeltaTime);
        body.velocity = dir * speed + Vector3.up * v.y;
        foreach (WheelCollider w in wheels)
        {
            w.transform.localRotation *= Quaternion.AngleAxis(speed * Time.fixedDeltaTime / 0.35f * Mathf.Rad2Deg, Vector3.right);
            w.isGrounded = grounded;
            w.hit.forwardSlip = speed < 5f && th > 0.5f ? th : 0f;
        }
        var other = GetComponent<MultiManager>();
        if (other && tag == "MPlayer" && !finished && route.progressDistance > route.Length * route.laps)
        {
            finished = true;
            other.Cmdgameover();
        }
    }
}

// The garage's car-rig animation: it slides the rig one car along, then fires the clip's end event.
public class GarageAnimation : MonoBehaviour
{
    void Update()
    {
        Animator clip = GetComponent<Animator>();
        float dx = clip.GetBool("Right") ? 10 : clip.GetBool("Left") ? -10 : 0;
        if (dx == 0) return;
        transform.position += new Vector3(dx, 0, 0);
        GetComponent<SelectionController>().animevent();
    }
}
