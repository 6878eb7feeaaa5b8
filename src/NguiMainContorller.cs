/*
 * Runs a main menu that swaps which panel is visible, stores audio settings in PlayerPrefs and
 * applies them to the AudioSource on the object tagged MainCamera. Start fills in any missing
 * settings keys, copies the mission number into a static field, and restores the mute state, the
 * on/off controls and the volume. Each panel method has a Rev partner that undoes it.
 */
using UnityEngine;

public class NguiMainContorller : MonoBehaviour {

public GameObject MenuPannel;
public GameObject MapPannel;
public GameObject NewsPannel;
public GameObject HelpPannel;
public GameObject SettingPannel;

public GameObject Setting_inner_Audio;

public GameObject AudioOnButton;
public GameObject AudioOffButton;
public GameObject AudioOnLbl;
public GameObject AudioOffLbl;
public UISlider Music;


/// <summary>
/// Static, so it is shared by all instances; only MusicSlideVal writes it.
/// </summary>
public static float MusicVal;
public static int missionNo;


	// Use this for initialization
	void Start () {
	// Defaults are written only when a key is absent, so the reads below always find a value:
	// volume 1, music on, mission 1.
	if (!PlayerPrefs.HasKey ("Music")) {
			PlayerPrefs.SetFloat ("Music",1f);
		}
	if (!PlayerPrefs.HasKey ("MusicStatus")) {
			PlayerPrefs.SetInt("MusicStatus", 1);
		} 
	if (!PlayerPrefs.HasKey ("Mission")) {
			PlayerPrefs.SetInt("Mission", 1);
		}
	missionNo = PlayerPrefs.GetInt("Mission");
	   
	   // Only 0 counts as muted; any other value takes the on branch.
	   if(PlayerPrefs.GetInt("MusicStatus")==0) {
		AudioOff();
		AudioOffButton.SetActive(true); 
		AudioOffLbl.SetActive(true);
		AudioOnButton.SetActive(false);
		AudioOnLbl.SetActive(false); 
		} 
		else{
		AudioON();
		AudioOffButton.SetActive(false); 
		AudioOffLbl.SetActive(false);
		AudioOnButton.SetActive(true);
		AudioOnLbl.SetActive(true); 
		}
	   

	Music.value = PlayerPrefs.GetFloat("Music");
	   GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
	   cameraObj.GetComponent<AudioSource>().volume  = PlayerPrefs.GetFloat("Music");
	}
	
	void LoadGame(){
		// The one-second delay comes from Invoke calling LoadGameTrue by name.
		Invoke("LoadGameTrue",1f);
	}
	void LoadGameTrue(){
		Application.LoadLevel ("Hud");
	}

	void PlayButton() {
		MapPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	void PlayButtonRev() {
		MapPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}
	
		void NewsButton() { 
		NewsPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	void NewsButtonRev() {
		NewsPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}
		
	void HelpButton() { 
		HelpPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	void HelpButtonRev() {
		HelpPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}

	void SettingButton () {
		SettingPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	void SettingButtonRev () {
		SettingPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}
	
	void ShowAudioPannel () {
		Setting_inner_Audio.SetActive (true);
		// The audio sub-panel replaces the settings panel, not the menu.
		SettingPannel.SetActive (false);
	}
	void HideAudioPannel () {
		Setting_inner_Audio.SetActive (false);
		SettingPannel.SetActive (true);
	}
  void MusicSlideVal() {
	  // Mute is left untouched, so a volume chosen while muted is kept for later.
	  MusicVal = Music.value;      
   	  PlayerPrefs.SetFloat("Music",MusicVal);
	  Debug.Log (""+MusicVal);
	  GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
	  cameraObj.GetComponent<AudioSource>().volume  = MusicVal;
	}
	void AudioOff(){
		GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
	  cameraObj.GetComponent<AudioSource>().mute  = true;
	  PlayerPrefs.SetInt("MusicStatus",0);
	}
	void AudioON(){
		GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
	   cameraObj.GetComponent<AudioSource>().mute  = false;
	   PlayerPrefs.SetInt("MusicStatus",1);
	}	
	
	// Update is called once per frame
	void Update () {
	
	}
}
