using UnityEngine;

public class healthBarController : MonoBehaviour {

	public UISlider PlayerHealth;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Every collision of any kind costs 1% of the slider, so 100 hits empty it.
	/// </summary>
	void OnCollisionEnter()
	{
	Debug.Log("sdasdsad");
	PlayerHealth.value  -= 0.01f;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
