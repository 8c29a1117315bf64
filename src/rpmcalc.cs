/*
 * Estimates a tyre's rotation speed from how far its local rotation turns between physics steps,
 * and keeps the angle and rpm in public fields.
 */
using UnityEngine;

public class rpmcalc : MonoBehaviour {
	public Transform tyre;
	public float old_angle;
	public float new_angle;
	public Quaternion rot;
	public Quaternion rot2;
	public Vector3 axis;
	public float change;
	public float rpm;
	void Start () {
		axis = Vector3.right;
		rot = tyre.transform.localRotation;
		rot.ToAngleAxis (out old_angle, out axis);
	}
	void FixedUpdate () 
	{
		rot2 = rot;
		axis=Vector3.right;
		rot = tyre.transform.localRotation;
		Quaternion turn = Quaternion.Inverse (rot2) * rot;
		new_angle = 2f * Mathf.Atan2 (Mathf.Abs (Vector3.Dot (new Vector3 (turn.x, turn.y, turn.z), axis)), Mathf.Abs (turn.w)) * Mathf.Rad2Deg;
		// Multiplying degrees per second by 0.167, about 1/6, gives rpm: 3° in 0.02 s is 150°/s,
		// about 25 rpm.
		rpm = (new_angle / Time.fixedDeltaTime) * 0.167f;
	}
}
