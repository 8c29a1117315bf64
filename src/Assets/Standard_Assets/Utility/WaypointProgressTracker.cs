/*
 * Measures how far a car has come along the looped route formed by the children of the object
 * named Route. Start sums the leg lengths once. Update moves progressDistance forward by how far
 * the car lies ahead of its route point and never moves it back. Points and directions for any
 * distance come from interpolating between waypoints, with the distance wrapped by the loop's
 * length.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointProgressTracker : MonoBehaviour
    {
        public float progressDistance;
        public int laps = 1;
        Transform circuit;
        float[] distances;

        void Start()
        {
            circuit = GameObject.Find("Route").transform;
            distances = new float[circuit.childCount + 1];
            for (int i = 0; i < circuit.childCount; i++)
            {
                // On the last leg, i + 1 wraps to waypoint 0, so the closing leg counts; four
                // waypoints give five entries, the last being the full loop.
                distances[i + 1] = distances[i] + Vector3.Distance(Waypoint(i), Waypoint(i + 1));
            }
            Update();
        }

        void Update()
        {
            float ahead = Vector3.Dot(transform.position - GetRoutePoint(progressDistance), GetRouteDirection(progressDistance));
            if (ahead > 0)
            {
                progressDistance += ahead;
            }
        }

        Vector3 Waypoint(int i)
        {
            return circuit.GetChild(i % circuit.childCount).position;
        }

        public float Length { get { return distances[distances.Length - 1]; } }

        public Vector3 GetRoutePoint(float dist)
        {
            dist %= Length;
            int i = 0;
            while (distances[i + 1] < dist)
            {
                i++;
            }
            return Vector3.Lerp(Waypoint(i), Waypoint(i + 1), (dist - distances[i]) / (distances[i + 1] - distances[i]));
        }

        public Vector3 GetRouteDirection(float dist)
        {
            return (GetRoutePoint(dist + 0.1f) - GetRoutePoint(dist)).normalized;
        }

        public void resetcar()
        {
            transform.position = GetRoutePoint(progressDistance);
            transform.rotation = Quaternion.LookRotation(GetRouteDirection(progressDistance));
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
