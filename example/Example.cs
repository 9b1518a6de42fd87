// Plays the engine's part: builds one scene in code and plays it until the game quits.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every step is driven by hand: Make builds objects, Frame runs one tick, and Main sends Start
/// once before any input is set.
/// </summary>
static class Example {

	/// <summary>
	/// Holds every object made through Make, in creation order. Frame and the Start loop walk only
	/// this list, so an object built with new GameObject directly gets no messages.
	/// </summary>
	static readonly List<GameObject> scene = new ();
	static GameObject player, goal, planet, eye;
	static UIManager ui;
	/// <summary>
	/// Set on the first frame the player comes within 0.5 of the goal, so OnTriggerEnter is sent
	/// once and is not repeated while the player stays there.
	/// </summary>
	static bool playerInGoal;

	static GameObject Make (string name, float x, float y, float z) {
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		scene.Add (o);
		return o;
	}

	/// <summary>
	/// Blocks start at x -2. The Rigidbody lets Frame move them by their velocity, and ClickDrag
	/// drives them at speed 4.
	/// </summary>
	static GameObject Block (string name, float z) {
		GameObject o = Make (name, -2, 0, z);
		o.AddComponent<Rigidbody> ();
		o.AddComponent<ClickDrag> ().speed = 4;
		return o;
	}

	// At the camera's height, so that the screen point's z is 0.
	static void Mouse (float x, float z) {
		Input.mousePosition = Camera.main.WorldToScreenPoint (new Vector3 (x, 10, z));
	}

	/// <summary>
	/// One tick sends Update to every component of each listed object, then adds velocity ×
	/// deltaTime for each non-kinematic body, then checks the goal.
	/// </summary>
	static void Frame () {
		foreach (GameObject o in scene) {
			o.SendMessage ("Update");
			Rigidbody rb = o.GetComponent<Rigidbody> ();
			if (rb != null && !rb.isKinematic) o.transform.position += rb.velocity * Time.deltaTime;
		}
		// This is a plain centre-to-centre distance. The goal sits at y 0.55, the height the tests
		// expect ClickDrag to hold a block at, so a block resting at x 2, z -2 reads a distance of
		// 0.
		if (!playerInGoal && System.Numerics.Vector3.Distance (goal.transform.position, player.transform.position) < 0.5f) {
			playerInGoal = true;
			player.SendMessage ("OnTriggerEnter", goal.GetComponent<Collider> ());
		}
		// Input lasts one frame; clearing it here stops the next Update from seeing the same click
		// or button press again.
		Input.mouseButtonDown = -1;
		Input.buttonDown = null;
	}

	/// <summary>
	/// With 0.1 s frames, the 12 drag steps give 1.2 s of movement before release.
	/// </summary>
	static void Drag (GameObject block, float x, float z) {
		Mouse (x, z);
		block.SendMessage ("OnMouseDown");
		for (int i = 0; i < 12; i++) {
			block.SendMessage ("OnMouseDrag");
			Frame ();
		}
		block.SendMessage ("OnMouseUp");
		Console.WriteLine ($"{block.name} at {block.transform.position}");
	}

	static void Show () {
		Console.WriteLine ($"scene {SceneManager.GetActiveScene ().name}, timeScale {Time.timeScale}, pause panel {ui.pausePanel.activeSelf}, planet {planet.transform.position}, eye forward {eye.transform.rotation * new Vector3 (0, 0, 1)}");
	}

	static void Main () {
		// Frames last 0.1 s, so Frame moves bodies by velocity × 0.1 at timeScale 1 and not at all
		// once a pause sets timeScale to 0.
		Time.unscaledDeltaTime = 0.1f;
		SceneManager.LoadScene ("Level1");
		// The camera looks straight down from y 10, so screen x and y follow world x and z. As the
		// only camera, it is Camera.main for Mouse.
		Make ("Camera", 0, 10, 0).AddComponent<Camera> ().transform.rotation = Quaternion.Euler (90, 0, 0);
		GameObject block = Block ("Block", 2);
		player = Block ("Player", -2);
		player.GetComponent<ClickDrag> ().player = true;
		player.GetComponent<ClickDrag> ().nextScene = "Level2";
		goal = Make ("Goal", 2, 0.55f, -2);
		goal.AddComponent<Collider> ();
		planet = Make ("Planet", 3, 0, 0);
		Orbit orbit = planet.AddComponent<Orbit> ();
		orbit.orbitObject = Make ("Sun", 0, 0, 0);
		orbit.speed = 90;
		eye = Make ("Eye", 0, 3, -3);
		eye.AddComponent<LookAt> ().target = planet.transform;
		Test clicker = Make ("Clicker", 0, 1, 0).AddComponent<Test> ();
		MenuControler menu = Make ("Menu", 0, 0, 0).AddComponent<MenuControler> ();
		ui = Make ("UI", 0, 0, 0).AddComponent<UIManager> ();
		// The panel is not in the scene list, so it gets no Start or Update; Show only reads its
		// activeSelf.
		ui.pausePanel = new GameObject ("PausePanel");
		foreach (GameObject o in scene) o.SendMessage ("Start");

		Drag (block, 0, 3);
		Drag (player, 2, -2);
		Show ();
		Mouse (1, -1);
		Input.mouseButtonDown = 0;
		// This is a one-frame left click at world x 1, z -1 for the Test script.
		Frame ();
		Console.WriteLine ($"Clicker at {clicker.transform.position}");
		// Each press is seen by one Frame, and the second Frame runs without it. The tests expect
		// the first press to pause and the second to resume.
		for (int press = 0; press < 2; press++) {
			Input.buttonDown = "Cancel";
			Frame ();
			Frame ();
			Show ();
		}
		menu.level ("LevelSelect");
		ui.level (1);
		ui.level (2);
		Show ();
		menu.quit ();
		// The loop below keeps sending frames until some Update calls Application.Quit, which
		// clears isPlaying.
		ui.quit ();
		while (Application.isPlaying) Frame ();
		Console.WriteLine ("The game quits");
	}
}
