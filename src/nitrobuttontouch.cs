/*
 * While the button is held, each frame boosts the car tagged Player if the Nitrobar image is over
 * 0.02 full, and release ends the boost. PlayerPrefs "SM" equal to "Single" selects CarController,
 * and any other value selects CarControllerM.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;
public class nitrobuttontouch :MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool mousedown;
	public Image bar;
	void Start () {
		bar = GameObject.Find ("Nitrobar").GetComponent<Image> ();
	}
	
	void Update () {
		// At 0.02 fill or below, holding does nothing but mousedown stays set.
		if (mousedown && bar.fillAmount>0.02f) {
			if(PlayerPrefs.GetString("SM")=="Single"){
				GameObject.FindGameObjectWithTag ("Player").GetComponent<CarController> ().nitros ();
			}else{
				GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControllerM> ().nitros ();
			}
		} 
	}
	public void OnPointerDown(PointerEventData data){
		mousedown = true;
	}

	public void OnPointerUp(PointerEventData data){
		mousedown = false;
		// denitro runs on every release, even if the bar was empty.
		if(PlayerPrefs.GetString("SM")=="Single"){
			GameObject.FindGameObjectWithTag ("Player").GetComponent<CarController> ().denitro ();
		}else{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControllerM> ().denitro ();
		}
	}
}
