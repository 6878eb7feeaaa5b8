/*
 * Plays each case through Program.Open and Program.Run as a player would, then checks found
 * objects, static counters and printed output. GameObject.all, Time, prefs.txt, the console and
 * the scripts' statics are shared, so the assembly attribute keeps tests from running in parallel
 * and each test opens its scenes afresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of shared/JOBS.md played through the start's own scenes and typed lines.
/// </summary>
public class GameTests {

	static GameObject Find (string name) => GameObject.Find(name);

	static void Play (params string[] lines) {
		// Exceptions from a line fail the test instead of being printed.
		foreach (var line in lines) Program.Run(line);
	}

	static void FirstRun () {
		File.Delete("prefs.txt");
		Program.Open("Main");
	}

	/// <summary>
	/// Saves the mission before LoadGame, then waits one second so the Hud scene has loaded.
	/// </summary>
	static HudController Hud (int mission) {
		File.Delete("prefs.txt");
		PlayerPrefs.SetInt("Mission", mission);
		Program.Open("Main");
		Play("Menu LoadGame", "wait 1");
		return Find("Hud").GetComponent<HudController>();
	}

	static StringWriter Output () {
		var output = new StringWriter();
		// Anything printed after this goes to the writer for the rest of the run.
		Console.SetOut(output);
		return output;
	}

	[Fact]
	public void MenuButtonsShowTheirPanelsAndGoBack () {
		FirstRun();
		// Each tuple holds a Menu button, the panel it shows and the panel it hides.
		foreach (var (button, panel, back) in new[] { ("PlayButton", "MapPannel", "MenuPannel"), ("NewsButton", "NewsPannel", "MenuPannel"),
				("HelpButton", "HelpPannel", "MenuPannel"), ("SettingButton", "SettingPannel", "MenuPannel"), ("ShowAudioPannel", "Setting_inner_Audio", "SettingPannel") }) {
			Play("Menu " + button);
			Assert.NotNull(Find(panel));
			Assert.Null(Find(back));
			Play(button == "ShowAudioPannel" ? "Menu HideAudioPannel" : "Menu " + button + "Rev");
			Assert.Null(Find(panel));
			Assert.NotNull(Find(back));
			// Reopens settings so the audio panel's case starts from the settings panel and then
			// hides it.
			if (button == "SettingButton") Play("Menu SettingButton");
		}
	}

	[Fact]
	public void MusicSettingsAreSavedAndRestoredOnTheNextLoad () {
		FirstRun();
		var music = Find("Main Camera").GetComponent<AudioSource>();
		Assert.Equal((1f, false), (music.volume, music.mute));
		// The slider value reaches volume and prefs only through MusicSlideVal; AudioOff mutes and
		// saves status 0.
		Play("Menu SettingButton", "Menu ShowAudioPannel", "slide Music 0.3", "Menu MusicSlideVal", "Menu AudioOff");
		Assert.Equal((0.3f, true, 0.3f, 0), (music.volume, music.mute, PlayerPrefs.GetFloat("Music"), PlayerPrefs.GetInt("MusicStatus")));
		// A reload makes new objects, so the camera is found again; only prefs.txt carries the
		// settings over.
		Program.Open("Main");
		music = Find("Main Camera").GetComponent<AudioSource>();
		Assert.Equal((0.3f, true, 0.3f), (music.volume, music.mute, Find("Menu").GetComponent<NguiMainContorller>().Music.value));
		Play("Menu AudioON");
		Assert.Equal((false, 1), (music.mute, PlayerPrefs.GetInt("MusicStatus")));
	}

	[Fact]
	public void LoadGameLoadsTheHudASecondLaterAtMissionOneOnAFirstRun () {
		FirstRun();
		// The message's frame plus 45 frames is still short of one second; the next 5 frames pass
		// it.
		Play("Menu LoadGame", "wait 0.9");
		Assert.Equal("Main", Application.loadedLevelName);
		Play("wait 0.1");
		Assert.Equal("Hud", Application.loadedLevelName);
		Assert.StartsWith("Misssion 1:", Find("MissionTaret").GetComponent<UILabel>().text);
	}

	[Fact]
	public void StartMenuSwapsPanelsOpensTheStoreAndLoadsTest () {
		FirstRun();
		var output = Output();
		Play("StartMenu OptionButton");
		Assert.Equal((true, false), (Find("optionPannel") != null, Find("menuPannel") != null));
		Play("StartMenu OptionRev", "StartMenu MoreApps", "StartMenu PlayButton");
		Assert.Contains("Open https://play.google.com/store/apps/developer?id=SyreTor+Studio", output.ToString());
		Assert.Contains("Activity indicator (Small) started", output.ToString());
		Assert.Equal("Test", Application.loadedLevelName);
		// Nothing is built for Test, so the list cleared by the load stays empty.
		Assert.Empty(GameObject.all);
	}

	[Fact]
	public void EachMissionSetsItsTargetTimeBulletsTextAndEnemies () {
		for (int m = 1; m <= 5; m++) {
			var hud = Hud(m);
			// Mission m aims at m + 2 head shots with m + 5 bullets and 40 + 10m seconds: mission
			// 3 gives 5, 8 and 70.
			Assert.Equal((m + 2, m + 5), (HudController.MissionTarget, Gun.totalBullets));
			Assert.Equal(40f + 10 * m, hud.time, 1);
			Assert.Equal("Misssion " + m + ": Kill " + (m + 2) + "  enemies with head shot", hud.MissionTaret.text);
			Assert.Equal(m == 1, Find("fINGURE") != null);
			Assert.Equal(Enumerable.Range(1, m + 4), Enumerable.Range(1, 9).Where(i => Find("Enemy" + i) != null));
		}
	}

	[Fact]
	public void TheTimerShowsWholeSecondsAndLosesAtZero () {
		var hud = Hud(1);
		Play("wait 0.5");
		// Half a second into mission 1's 50 s, the label shows 49 whole seconds. Another 49.4 s
		// leaves a little time, and 0.2 s more ends it.
		Assert.Equal("49", hud.timeLbl.text);
		Play("wait 49.4");
		Assert.Null(Find("gameLosepannel"));
		Play("wait 0.2");
		Assert.NotNull(Find("gameLosepannel"));
	}

	[Fact]
	public void AShotUsesABulletAndOnlyAHeadHitCounts () {
		Hud(1);
		// An unaimed ray runs along +z at height 0, below every head at 1.7 with radius 0.3, so it
		// only spends a bullet.
		Play("Player FireButton");
		Assert.Equal((5, 0), (Gun.totalBullets, HudController.TotalHeadShots));
		Play("aim Enemy2", "Player FireButton");
		Assert.Equal((4, 1), (Gun.totalBullets, HudController.TotalHeadShots));
		Assert.Null(Find("Enemy2"));
	}

	[Fact]
	public void TheTargetMetWinsEvenWithTheLastBullet () {
		Hud(1);
		// Mission 1 has 6 bullets and a target of 3, so three misses then three head shots win on
		// the last bullet.
		Play("Player FireButton", "Player FireButton", "Player FireButton");
		Play("aim Enemy1", "Player FireButton", "aim Enemy2", "Player FireButton", "aim Enemy3", "Player FireButton");
		Assert.Equal(0, Gun.totalBullets);
		Assert.Equal((true, false), (Find("gameWinpannel") != null, Find("gameLosepannel") != null));
	}

	[Fact]
	public void OutOfBulletsShortOfTheTargetLoses () {
		Hud(1);
		Play("aim Enemy1", "Player FireButton", "aim Enemy2", "Player FireButton");
		for (int i = 0; i < 4; i++) Play("Player FireButton");
		Assert.Equal((false, true), (Find("gameWinpannel") != null, Find("gameLosepannel") != null));
	}

	[Fact]
	public void PauseStopsTheTimerAndTheEnemiesUntilResume () {
		var hud = Hud(1);
		Play("wait 1", "Hud PauseButton");
		var enemy = Find("Enemy1").transform;
		var (time, z) = (hud.time, enemy.position.z);
		Play("wait 1");
		Assert.Equal((time, z), (hud.time, enemy.position.z));
		Assert.Equal((true, false), (Find("pausePannel") != null, Find("hudPannel") != null));
		Play("Hud ResumeButton");
		// ResumeButton's single frame is enough for the timer to fall and for the enemy to move
		// closer, at lower z.
		Assert.True(hud.time < time && enemy.position.z < z);
	}

	[Fact]
	public void RetryMainMenuAndNextMissionWhichStaysAtFive () {
		Hud(4);
		Play("Hud NextMission");
		// A second NextMission at mission 5 keeps 5, and the extra shot shows it still reloads 10
		// bullets.
		Assert.Equal((5, 10), (PlayerPrefs.GetInt("Mission"), Gun.totalBullets));
		Play("Player FireButton", "Hud NextMission");
		Assert.Equal((5, 5, 10), (PlayerPrefs.GetInt("Mission"), NguiMainContorller.missionNo, Gun.totalBullets));
		Play("Player FireButton", "Hud RetryButton");
		Assert.Equal(("Hud", 10), (Application.loadedLevelName, Gun.totalBullets));
		Play("Hud MainMenuButton");
		Assert.NotNull(Find("MenuPannel"));
	}

	[Fact]
	public void EnemiesWalkTheWaypointsFacingThePlayerToFireThenPatrolSixAndSeven () {
		Hud(5);
		var enemy = Find("Enemy1");
		var script = enemy.GetComponent<EnemyRun_Script1>();
		var points = new[] { script.target1, script.target2, script.target3, script.target4, script.target5, script.target6, script.target7 };
		var body = enemy.GetComponent<Animator>();
		var stops = new List<int>();
		// Records the nearest waypoint's number each time fire_standing turns on, for nine stops
		// or at most 5000 frames (100 s). A stop with no waypoint within 1 records 0.
		for (int frame = 0; frame < 5000 && stops.Count < 9; frame++) {
			bool firing = body.GetBool("fire_standing");
			Engine.Step();
			if (firing || !body.GetBool("fire_standing")) continue;
			stops.Add(Array.FindIndex(points, p => (p.position - enemy.transform.position).magnitude < 1f) + 1);
			// A dot product above 0.99 means the enemy faces the player within about 8 degrees.
			Assert.True(Vector3.Dot(enemy.transform.forward, (Find("Player").transform.position - enemy.transform.position).normalized) > 0.99f);
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 6, 7 }, stops);
	}

	[Fact]
	public void EachCollisionWithThePlayerCostsAHundredthOfHealth () {
		Hud(1);
		Play("wait 3");
		// The Bullet starts 5 behind the Player, facing +z. One contact in 3 s should cost 0.01 of
		// a full bar.
		Assert.Equal(0.99f, Find("Player").GetComponent<healthBarController>().PlayerHealth.value, 4);
	}

	[Fact]
	public void TheEnemyBulletFliesAlongItsFacingAtASteadySpeed () {
		Hud(1);
		var bullet = Find("Bullet").transform;
		bullet.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		Play("wait 0.2");
		var start = bullet.position;
		Play("wait 0.2");
		var middle = bullet.position;
		Play("wait 0.2");
		// 2 units per 0.2 s is a steady 10 units a second along the +x facing.
		Assert.Equal(2f, middle.x - start.x, 3);
		Assert.Equal(2f, bullet.position.x - middle.x, 3);
		Assert.Equal((start.y, start.z), (bullet.position.y, bullet.position.z));
	}

	[Fact]
	public void AnInterstitialIsAskedForASecondAfterTheLosePanelIsEnabled () {
		var hud = Hud(1);
		var output = Output();
		// The stub sends OnEnable on this inactive-to-active change, which starts the one-second
		// wait.
		hud.gameLosepannel.SetActive(true);
		Play("wait 0.9");
		Assert.DoesNotContain("Interstitial", output.ToString());
		Play("wait 0.1");
		Assert.Contains("Interstitial asked for", output.ToString());
	}
}
