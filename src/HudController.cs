/*
 * Runs one mission's HUD. On start it resets the public static flags and head-shot count, then
 * uses NguiMainContorller.missionNo to set the target, timer, bullet count and label, and to
 * activate that mission's enemies. Each frame Update counts the timer down and picks a loss (time
 * or bullets run out) or a win (head shots equal the target), then swaps the panels to match.
 * Buttons reload the "Hud" or "Main" scene.
 */
using UnityEngine;

public class HudController : MonoBehaviour {
	public GameObject pausePannel;
	public GameObject hudPannel;


	/// <summary>
	/// While true this stops the countdown and blocks the win and loss checks; a loss also sets it,
	/// so a lost game stays frozen.
	/// </summary>
	public static bool pauseBool;
	public static bool gameOverBool;
	public static bool gameWinBool;
	public static int MissionTarget;

	public float time;
	public UILabel timeLbl;

	public UILabel MissionTaret;

	public GameObject gameWinpannel;
	public GameObject gameLosepannel;

	private bool gameWinStopBool;

	public static int TotalHeadShots;

	public GameObject[] Mission1Enemies;
	public GameObject[] Mission2Enemies;
	public GameObject[] Mission3Enemies;
	public GameObject[] Mission4Enemies;
	public GameObject[] Mission5Enemies;

	
	public GameObject fINGURE;

	// Use this for initialization
	void Start () {
		gameWinStopBool = false;
		pauseBool = false;
		gameOverBool = false;
		gameWinBool = false;


		TotalHeadShots = 0;


		FindMissionTargets();
		LoadGameData();
	}

	void PauseButton(){
		pausePannel.SetActive(true);
		hudPannel.SetActive(false);
		pauseBool = true;
	}
	void ResumeButton(){
		hudPannel.SetActive(true);
		pausePannel.SetActive(false);
		pauseBool = false;

	}
	void RetryButton(){
		Application.LoadLevel("Hud");
	}
	void MainMenuButton(){
		Application.LoadLevel("Main");
	}

	void NextMission(){
		// missionNo advances only while it is 4 or less, so from mission 5 the same mission
		// reloads.
		if(NguiMainContorller.missionNo <= 4){
			NguiMainContorller.missionNo += 1;
			PlayerPrefs.SetInt("Mission",NguiMainContorller.missionNo);
		}
		Application.LoadLevel("Hud");
	}

	void FindMissionTargets(){
		switch (NguiMainContorller.missionNo) {
		case 1 :
			MissionTarget = 3;
			time = 50f;
			Gun.totalBullets = 6;
			MissionTaret.text = "Misssion 1: Kill 3  enemies with head shot";
			fINGURE.SetActive(true);
			break;
		case 2:
			MissionTarget = 4;
			time = 60f;
			Gun.totalBullets = 7;
			MissionTaret.text = "Misssion 2: Kill 4  enemies with head shot";
			break;
		case 3:
			MissionTarget = 5;
			time = 70f ;
			Gun.totalBullets = 8;
			MissionTaret.text = "Misssion 3: Kill 5  enemies with head shot";
			break;
		case 4:
			MissionTarget = 6;
			time = 80f ;
			Gun.totalBullets = 9;
			MissionTaret.text = "Misssion 4: Kill 6  enemies with head shot";
			break;
		case 5:
			MissionTarget = 7;
			time = 90f;
			Gun.totalBullets = 10;
			MissionTaret.text = "Misssion 5: Kill 7  enemies with head shot";
			break;
		}
	}

	void LoadGameData(){

		switch (NguiMainContorller.missionNo) {
		case 1 :
			// Each loop expects a minimum array length: mission 1 needs at least 5 entries
			// (indices 4 down to 0), and mission 5 needs at least 9.
			for (int i=4;i>=0;i--){ Mission1Enemies[i].SetActive(true);}
			break;
		case 2:
			for (int i=5;i>=0;i--){Mission2Enemies[i].SetActive(true);}
			break;
		case 3:
			for (int i=6;i>=0;i--)Mission3Enemies[i].SetActive(true);
			break;
		case 4:
			for (int i=7;i>=0;i--)Mission4Enemies[i].SetActive(true);
			break;
		case 5:
			for (int i=8;i>=0;i--)Mission5Enemies[i].SetActive(true);
			break;
		}
	}


	// Update is called once per frame
	void Update () {

		if(time > 0 && pauseBool == false && gameOverBool == false && gameWinBool == false){
			time -= Time.deltaTime;
			// Shows whole seconds rounded down, so 49.7 displays "49".
			timeLbl.text = Mathf.FloorToInt(time).ToString();

			gameWinStopBool = true;
		}
		else if (time <= 0 && pauseBool == false && gameWinBool == false && gameOverBool == false){
			gameOverBool = true;
			pauseBool = true;
			gameLosepannel.SetActive(true);
			pausePannel.SetActive(false);
			hudPannel.SetActive(false);
		}

		// The win needs exact equality, so target 3 is met when TotalHeadShots reaches 3. When
		// time runs out, the branch above sets gameOverBool first, which blocks the win in that
		// frame.
		if (MissionTarget == TotalHeadShots && pauseBool == false && gameOverBool == false)
			gameWinBool = true;

		// Runs after the win test, so a frame that meets the target with no bullets left counts as
		// a win.
		if (Gun.totalBullets <= 0 && gameWinBool == false && pauseBool == false && gameOverBool == false) {
			gameOverBool = true;
			pauseBool = true;
			gameLosepannel.SetActive(true);
			pausePannel.SetActive(false);
			hudPannel.SetActive(false);
			
		}

		// The win panel appears only if the timer counted down at least one frame, since
		// gameWinStopBool is set only there.
		if (gameWinBool == true && gameWinStopBool == true) {
			gameLosepannel.SetActive(false);
			pausePannel.SetActive(false);
			hudPannel.SetActive(false);
			gameWinpannel.SetActive(true);
		}




	}
}
