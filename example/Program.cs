/*
 * Runs the game as text: Main opens the Main scene, prints a one-line picture of the active
 * objects, then runs each typed line and prints the picture again. Open makes Build the scene
 * builder, so every level load rebuilds its scene in code. Run turns a line into frames, a slider
 * value, an aim or a message, and Put wires a script's public field by name to a new object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's part: builds the scenes in code as the editor would hold them, runs the frames and
/// turns typed lines into what a player does.
/// </summary>
public static class Program {

	static List<GameObject> shown = new List<GameObject>();
	/// <summary>
	/// Eye height of an enemy's Head collider. It is also added when aiming, so the ray meets that
	/// collider's centre.
	/// </summary>
	static Vector3 head = new Vector3(0, 1.7f, 0);

	static void Main () {
		Open("Main");
		Console.WriteLine(Show());
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) {
				// An unknown or hidden object name makes Find return null, so the error is printed
				// and the loop goes on.
				Console.WriteLine("No: " + e.Message);
			}
			Console.WriteLine(Show());
		}
	}

	public static void Open (string scene) {
		Engine.build = Build;
		Application.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>
	/// "object Message" taps a button, "wait seconds", "slide object value", "aim enemy".
	/// </summary>
	public static void Run (string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w[0] == "wait") {
			// Steps whole frames of deltaTime: wait 1 at 0.02 s is 50 frames, and wait 0.9 is 45.
			for (int n = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.deltaTime); n > 0; n--) Engine.Step();
		} else if (w[0] == "slide") {
			GameObject.Find(w[1]).GetComponent<UISlider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
		} else if (w[0] == "aim") {
			var player = GameObject.Find("Player").transform;
			// The Player is made at the origin, so aim Enemy2, made at (-12, 0, 40), faces (-12,
			// 1.7, 40), which is its Head.
			player.rotation = Quaternion.LookRotation(GameObject.Find(w[1]).transform.position + head - player.position);
		} else {
			GameObject.Find(w[0]).SendMessage(w[1]);
			Engine.Step();
		}
	}

	public static string Show () {
		var s = "[" + Application.loadedLevelName + "]";
		foreach (var g in GameObject.all) {
			if (!g.activeInHierarchy) continue;
			var label = g.GetComponent<UILabel>();
			var slider = g.GetComponent<UISlider>();
			var audio = g.GetComponent<AudioSource>();
			// Objects with a label or slider show their value; others appear by name only if Put
			// or the enemy loop recorded them.
			if (label != null) s += " " + g.name + " \"" + label.text + "\"";
			else if (slider != null) s += " " + g.name + "=" + slider.value;
			else if (shown.Contains(g)) s += " " + g.name;
			if (audio != null) s += " music volume=" + audio.volume + " mute=" + audio.mute;
		}
		if (Application.loadedLevelName == "Hud") s += " | bullets " + Gun.totalBullets + ", head shots " + HudController.TotalHeadShots;
		return s;
	}

	/// <summary>
	/// Makes the object that fills the script's field of that name and hands it, or its component, over.
	/// </summary>
	static GameObject Put (MonoBehaviour script, string field, GameObject parent, bool active = true) {
		var g = new GameObject(field, parent.transform);
		var f = script.GetType().GetField(field);
		// A GameObject field takes the object itself; any other field type is added to it as a
		// component.
		f.SetValue(script, f.FieldType == typeof(GameObject) ? g : g.AddComponent(f.FieldType));
		g.SetActive(active);
		shown.Add(g);
		return g;
	}

	static void Build (string scene) {
		shown.Clear();
		if (scene == "Main") {
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<AudioSource>();
			var menu = new GameObject("Menu");
			var m = menu.AddComponent<NguiMainContorller>();
			Put(m, "MenuPannel", menu);
			foreach (var p in new[] { "MapPannel", "NewsPannel", "HelpPannel", "SettingPannel" }) Put(m, p, menu, false);
			var audio = Put(m, "Setting_inner_Audio", menu, false);
			foreach (var p in new[] { "AudioOnButton", "AudioOffButton", "AudioOnLbl", "AudioOffLbl", "Music" }) Put(m, p, audio);
			m.AudioOnLbl.AddComponent<UILabel>().text = "Music on";
			m.AudioOffLbl.AddComponent<UILabel>().text = "Music off";
			var startMenu = new GameObject("StartMenu");
			var s = startMenu.AddComponent<mainMainController>();
			Put(s, "menuPannel", startMenu);
			Put(s, "optionPannel", startMenu, false);
		}
		if (scene == "Hud") {
			var hud = new GameObject("Hud");
			var h = hud.AddComponent<HudController>();
			Put(h, "pausePannel", hud, false);
			var panel = Put(h, "hudPannel", hud);
			Put(h, "gameWinpannel", hud, false);
			Put(h, "gameLosepannel", hud, false).AddComponent<showads>();
			Put(h, "MissionTaret", panel);
			Put(h, "timeLbl", panel);
			Put(h, "fINGURE", panel, false);
			var player = new GameObject("Player");
			player.AddComponent<Gun>();
			player.AddComponent<SphereCollider>();
			Put(player.AddComponent<healthBarController>(), "PlayerHealth", panel);
			// Nine hidden enemies, 4 apart from x = -16 to 16, at z = 40.
			var enemies = new GameObject[9];
			for (int i = 0; i < 9; i++) {
				var e = enemies[i] = new GameObject("Enemy" + (i + 1));
				e.transform.position = new Vector3(i * 4 - 16, 0, 40);
				e.SetActive(false);
				shown.Add(e);
				var r = e.AddComponent<EnemyRun_Script1>();
				r.EnemyBody = e.AddComponent<Animator>();
				r.targetOne = r.targetTwo = player;
				for (int k = 1; k <= 7; k++) {
					var point = new GameObject(e.name + " target" + k);
					// Waypoint k sits in the enemy's lane at z = 40 - 5k, from 35 for target1 to 5
					// for target7.
					point.transform.position = new Vector3(i * 4 - 16, 0, 40 - 5 * k);
					r.GetType().GetField("target" + k).SetValue(r, point.transform);
				}
				// This is an enemy's only collider, so rays can hit enemies only at the head.
				var enemyHead = new GameObject("Head", e.transform);
				enemyHead.transform.position = e.transform.position + head;
				enemyHead.AddComponent<SphereCollider>().radius = 0.3f;
			}
			// Mission n gets Enemy1 to Enemy(n + 4): five for mission 1 and all nine for mission
			// 5.
			for (int n = 1; n <= 5; n++) h.GetType().GetField("Mission" + n + "Enemies").SetValue(h, enemies[..(n + 4)]);
			var bullet = new GameObject("Bullet");
			// Placed 5 behind the Player. Its Rigidbody makes each frame test it for contact with
			// active spheres.
			bullet.transform.position = new Vector3(0, 0, -5);
			bullet.AddComponent<Rigidbody>();
			bullet.AddComponent<SphereCollider>().radius = 0.1f;
			bullet.AddComponent<moveBullet>();
		}
	}
}
