/*
 * Main menu handlers. Play shows the Android activity spinner and then loads the "Test" scene.
 * MoreApps opens a store link. The two option handlers swap which panel is active.
 */
using UnityEngine;

public class mainMainController : MonoBehaviour {

	// Use this for initialization
	
	public GameObject menuPannel;
	public GameObject optionPannel;
	void Start () {
	
	}
	
	void PlayButton()
	{
	Loaderr();
	Application.LoadLevel("Test");
	}
	
	void MoreApps()
	{
	Application.OpenURL("https://play.google.com/store/apps/developer?id=SyreTor+Studio");
	}
	
	void Loaderr()
	{
	Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
	Handheld.StartActivityIndicator();
	}
	
	void OptionButton()
	{
	menuPannel.SetActive(false);
	optionPannel.SetActive(true);
	}
	
	void OptionRev()
	{
	menuPannel.SetActive(true);
	optionPannel.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
