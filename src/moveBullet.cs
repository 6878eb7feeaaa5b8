using UnityEngine;

public class moveBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Keeps the bullet at a steady speed along its own facing, whatever the frame rate.
	GetComponent<Rigidbody>().velocity = transform.forward * 10f;
	}
}
