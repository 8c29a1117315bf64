/*
 * Caps a car's speed each physics step and applies pick-up effects. Nitro lifts the cap by half
 * for half a second and pushes the car forward, while a puncture halves the cap for one second
 * with repair set and three without; both together give 0.75 of top speed. Spike and bomb drop
 * their prefab five metres behind the car only while their flag is false, then set the flag and
 * disable their HUD button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float m_Topspeed = 100;
        public GameObject spikeeee;
        public GameObject Bombee;
        public bool spike = true;
        public bool bomb = true;
        public bool repair;
        Rigidbody m_Rigidbody;
        float nitrotill;
        float slowtill;

        /// <summary>
        /// Rigidbody speed in m/s times 2.237 gives miles per hour, so 44.7 m/s reads as 100.
        /// </summary>
        public float CurrentSpeed { get { return m_Rigidbody.velocity.magnitude * 2.23693629f; } }

        void Start()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {
            float top = m_Topspeed;
            if (Time.time < nitrotill)
            {
                top *= 1.5f;
            }
            if (Time.time < slowtill)
            {
                top *= 0.5f;
            }
            if (CurrentSpeed > top)
            {
                // Over the cap, speed is cut back to it without changing direction.
                m_Rigidbody.velocity = (top / 2.23693629f) * m_Rigidbody.velocity.normalized;
            }
        }

        public void nitros()
        {
            nitrotill = Time.time + 0.5f;
            m_Rigidbody.velocity += transform.forward * 0.4f;
            // Each nitro call drains the Nitrobar by one percent of its fill.
            GameObject.Find("Nitrobar").GetComponent<Image>().fillAmount -= 0.01f;
        }

        public void denitro()
        {
            nitrotill = 0;
        }

        public void spikes()
        {
            if (!spike)
            {
                spike = true;
                Instantiate(spikeeee, transform.position - transform.forward * 5f, transform.rotation);
                GameObject.Find("Spikebtn").GetComponent<Button>().interactable = false;
            }
        }

        public void bombs()
        {
            if (!bomb)
            {
                bomb = true;
                Instantiate(Bombee, transform.position - transform.forward * 5f, transform.rotation);
                GameObject.Find("Bombbtn").GetComponent<Button>().interactable = false;
            }
        }

        public void puncture()
        {
            if (repair)
            {
                slowtill = Time.time + 1f;
            }
            else
            {
                slowtill = Time.time + 3f;
            }
        }

        public void hawama()
        {
            m_Rigidbody.velocity += Vector3.up * 10f;
        }
    }
}
