using UnityEngine;

public class moveBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Force is added every frame along world forward, not the bullet's facing, so speed keeps
	// growing with frame rate.
	GetComponent<Rigidbody>().AddForce (Vector3.forward * 10f);
	}
}
