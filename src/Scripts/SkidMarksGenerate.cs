using UnityEngine;
using UnityEngine.SceneManagement;

public class SkidMarksGenerate : MonoBehaviour
{
	public WheelCollider [] WC;
	public GameObject [] cont;
	public GameObject skidtrailprefab;
	public bool [] slipping;
	public WheelHit [] WH;
	private GameObject[] temp;
	void Start()
	{
		
		temp = new GameObject[4];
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
				
						temp [i] = (GameObject)Instantiate (skidtrailprefab, cont [i].transform.position, cont [i].transform.rotation);
						temp [i].transform.SetParent (cont [i].transform);
						temp [i].transform.localPosition = new Vector3 (0, 0, 0);
						slipping [i] = true;
						continue;
					}
			
				}
				if (Mathf.Abs (WH [i].sidewaysSlip) < 0.18f && Mathf.Abs (WH [i].forwardSlip) < 0.18f || !WC[i].isGrounded) {
			
					if (slipping [i]) {
				
						temp [i].transform.parent = null;
						slipping [i] = false;
					}
				}
			}
		}
	}


}
