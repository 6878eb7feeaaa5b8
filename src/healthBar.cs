using UnityEngine;

public class healthBar : MonoBehaviour {

	/// <summary>
	/// Public so Unity serializes it and shows it in the Inspector.
	/// </summary>
	public GameObject Enemie;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update() {

	}

}
