/*
 * Each time the object is enabled, waits one second, then calls admobdemo.ShowInterstitial.
 */
using UnityEngine;

public class showads : MonoBehaviour {

	void OnEnable(){
	Invoke("showme",1);
	}
	void showme () {
	admobdemo.ShowInterstitial();
	}
}
