using UnityEngine;

/// <summary>
/// Class name differs from the file name Playspot.
/// </summary>
public class AddInterstial : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void AddInterstiall () {

	}

	// Update is called once per frame
	void Update () {
	
	}
}
