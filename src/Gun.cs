using UnityEngine;

/// <summary>
/// The fire button's target: each shot uses one bullet; a ray along the gun that hits an enemy's
/// head counts a head shot and takes that enemy out.
/// </summary>
public class Gun : MonoBehaviour {

	public static int totalBullets;

	void FireButton () {
		totalBullets -= 1;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit) && hit.transform.name == "Head") {
			HudController.TotalHeadShots += 1;
			hit.transform.parent.gameObject.SetActive(false);
		}
	}
}
