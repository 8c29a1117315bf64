/*
 * Leaves skid trails under four wheels: Update polls each WheelCollider's ground hit every frame,
 * parents a new trail to the matching cont object when a slip begins, and unparents it so it stays
 * behind when the slip ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkidMarksGenerate : MonoBehaviour
{
	public WheelCollider [] WC;
	public GameObject [] cont;
	public GameObject skidtrailprefab;
	public bool [] slipping;
	public WheelHit [] WH;
	private GameObject[] trails;
	void Start()
	{
		
		trails = new GameObject[4];
		for (int i=0; i<4; i++)
		{
			slipping = new bool[4];
		}
		
		for (int i=0; i<4; i++) 
		{
			slipping [i] = false;
		}
		WH = new WheelHit[4];
	}
	void Update() 
	{
		
		int i = 0;
		{
		
			for (; i<4 ; i++) {
				WC [i].GetGroundHit (out WH [i]);
		
				if (Mathf.Abs (WH [i].sidewaysSlip) > 0.2f || Mathf.Abs (WH [i].forwardSlip) > 0.2f) {
			
					if (!slipping [i] && WC[i].isGrounded) {
				
						trails [i] = Instantiate (skidtrailprefab, cont [i].transform.position, cont [i].transform.rotation);
						trails [i].transform.SetParent (cont [i].transform);
						trails [i].transform.localPosition = Vector3.zero;
						slipping [i] = true;
						continue;
					}
			
				}
				// Stopping needs both slips below 0.18, not 0.2, so slip that hovers near the
				// limit does not start and stop trails every frame.
				if (Mathf.Abs (WH [i].sidewaysSlip) < 0.18f && Mathf.Abs (WH [i].forwardSlip) < 0.18f || !WC[i].isGrounded) {
			
					if (slipping [i]) {
				
						trails [i].transform.parent = null;
						slipping [i] = false;
					}
				}
			}
		}
	}


}
