/*
 * Tests each script by building it with Make, sending it engine messages by hand and checking
 * positions, velocities, rotations, scene names, and the pause and quit flags. The constructor
 * runs before each test and resets the main camera, one-second frames, the playing flag and the
 * Level1 scene. It does not reset Time.timeScale or Input, so a test that depends on them sets
 * them itself. Expected vectors are compared either as values or as two-decimal strings from
 * ToString.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that tests sharing static state run one at a time.
public class ScriptTests {

	public ScriptTests () {
		// This new camera becomes Camera.main. It looks straight down from y 10, so world x and z
		// map to screen x and y.
		Make<Camera> (new Vector3 (0, 10, 0)).transform.rotation = Quaternion.Euler (90, 0, 0);
		// One-second frames make speeds read directly as distances per Update.
		Time.unscaledDeltaTime = 1;
		Application.isPlaying = true;
		SceneManager.LoadScene ("Level1");
	}

	/// <summary>
	/// A ClickDrag gets its Rigidbody before the script, and a UIManager gets its pausePanel before
	/// Start is sent, so Start already finds both.
	/// </summary>
	static T Make<T> (Vector3 position = new Vector3 ()) where T : Component, new () {
		GameObject o = new GameObject (typeof (T).Name);
		o.transform.position = position;
		if (typeof (T) == typeof (ClickDrag)) o.AddComponent<Rigidbody> ();
		T script = o.AddComponent<T> ();
		if (script is UIManager ui) ui.pausePanel = new GameObject ("PausePanel");
		o.SendMessage ("Start");
		return script;
	}

	static void Mouse (float x, float z) {
		// A point at camera height maps to screen z 0; for example, Mouse (3, 1) gives screen
		// (580, 360, 0) at 60 pixels a unit around (400, 300).
		Input.mousePosition = Camera.main.WorldToScreenPoint (new Vector3 (x, 10, z));
	}

	[Fact]
	public void DragMovesTowardsMouseOnOneAxisAndReleaseMakesKinematic () {
		ClickDrag block = Make<ClickDrag> (new Vector3 (0, 3, 0));
		block.speed = 2;
		// The turn and the z move made after the press are expected to be undone by Update,
		// leaving the block level at height 0.55 and z 0.
		block.transform.rotation = Quaternion.Euler (0, 45, 0);
		Mouse (3, 1);
		block.SendMessage ("OnMouseDown");
		block.transform.position = new Vector3 (0, 3, 0.4f);
		block.SendMessage ("OnMouseDrag");
		block.SendMessage ("Update");
		Rigidbody rb = block.GetComponent<Rigidbody> ();
		// The mouse's x offset of 3 exceeds its z offset of 1, so the velocity is expected along x
		// at the block's speed of 2.
		Assert.Equal ((false, new Vector3 (2, 0, 0)), (rb.isKinematic, rb.velocity));
		Assert.Equal (new Vector3 (0, 0.55f, 0), block.transform.position);
		Assert.Equal (Quaternion.identity, block.transform.rotation);
		block.SendMessage ("OnMouseUp");
		Assert.True (rb.isKinematic);
	}

	[Theory]
	[InlineData (1, 3, 1, 2)]
	[InlineData (3, 1, 0.05f, 0)]
	public void DragTakesTheLargerOffsetsAxisAndStopsInTheDeadZone (float pressX, float z, float dragX, float velocityZ) {
		ClickDrag block = Make<ClickDrag> ();
		block.speed = 2;
		// In the first row, the z offset of 3 beats the x offset of 1, giving a velocity of 2
		// along z. The second row expects no velocity.
		Mouse (pressX, z);
		block.SendMessage ("OnMouseDown");
		Mouse (dragX, z);
		block.SendMessage ("OnMouseDrag");
		Assert.Equal (new Vector3 (0, 0, velocityZ), block.GetComponent<Rigidbody> ().velocity);
	}

	[Theory]
	[InlineData (true, "Level2")]
	[InlineData (false, "Level1")]
	public void OnlyThePlayerBlockLoadsNextSceneOnATrigger (bool player, string scene) {
		ClickDrag block = Make<ClickDrag> ();
		block.player = player;
		block.nextScene = "Level2";
		// The collider passed in belongs to a fresh object, so only the block's player flag
		// decides whether the scene changes.
		block.SendMessage ("OnTriggerEnter", new GameObject ("Goal").AddComponent<Collider> ());
		Assert.Equal (scene, SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void LookAtFacesTheTarget () {
		LookAt look = Make<LookAt> (new Vector3 (1, 1, 1));
		look.target = new GameObject ("Target").transform;
		look.target.position = new Vector3 (3, 2, 3);
		look.SendMessage ("Update");
		// The direction from (1, 1, 1) to (3, 2, 3) is (2, 1, 2), whose length is 3, so the
		// rotated forward axis should be (0.67, 0.33, 0.67).
		Assert.Equal ("(0.67, 0.33, 0.67)", (look.transform.rotation * new Vector3 (0, 0, 1)).ToString ());
	}

	[Theory]
	[InlineData (1, "(0.00, 0.00, 2.00)")]
	[InlineData (0, "(2.00, 0.00, 0.00)")]
	public void OrbitTurnsRoundTheOtherAtSpeedUnlessPaused (float timeScale, string position) {
		Orbit orbit = Make<Orbit> (new Vector3 (2, 0, 0));
		orbit.orbitObject = new GameObject ("Sun");
		orbit.speed = 90;
		// At speed 90 over a one-second frame, the orbit makes a quarter turn round the Sun at the
		// origin, from (2, 0, 0) to (0, 0, 2). At timeScale 0, no movement is expected.
		Time.timeScale = timeScale;
		orbit.SendMessage ("Update");
		Assert.Equal (position, orbit.transform.position.ToString ());
	}

	[Fact]
	public void TestMovesToTheClickedPoint () {
		Test test = Make<Test> (new Vector3 (0, 2, 0));
		Mouse (3, -1);
		// Button 0 stays down until a test changes it, since nothing here clears it.
		Input.mouseButtonDown = 0;
		test.SendMessage ("Update");
		Assert.Equal ("(3.00, 2.00, 10.00)", test.transform.position.ToString ());
	}

	[Fact]
	public void MenuLoadsTheNamedSceneAndQuitsOnTheNextUpdate () {
		MenuControler menu = Make<MenuControler> ();
		menu.level ("LevelSelect");
		Assert.Equal ("LevelSelect", SceneManager.GetActiveScene ().name);
		menu.quit ();
		// The quit is expected to take effect only on the next Update.
		menu.SendMessage ("Update");
		Assert.False (Application.isPlaying);
	}

	[Fact]
	public void CancelPausesAndResumesAndQuitQuitsOnTheNextUpdate () {
		UIManager ui = Make<UIManager> ();
		// Each pass holds Cancel for one Update and releases it for the next. The first pass
		// expects a pause (timeScale 0, panel shown) and the second a resume.
		foreach (bool paused in new [] { true, false }) {
			Input.buttonDown = "Cancel";
			ui.SendMessage ("Update");
			Input.buttonDown = null;
			ui.SendMessage ("Update");
			Assert.Equal ((paused ? 0 : 1, paused), (Time.timeScale, ui.pausePanel.activeSelf));
		}
		ui.quit ();
		ui.SendMessage ("Update");
		Assert.False (Application.isPlaying);
	}

	[Theory]
	[InlineData (1, "MainMenu", false)]
	[InlineData (2, "LevelSelect", false)]
	[InlineData (3, "Level1", true)]
	public void PauseMenuLevelLoadsItsSceneUnpausedAndIgnoresOtherNumbers (int level, string scene, bool paused) {
		UIManager ui = Make<UIManager> ();
		// Pausing first checks that levels 1 and 2 unpause as they load. Level 3 is expected to
		// leave both the scene and the pause unchanged.
		ui.SwitchPause ();
		ui.level (level);
		Assert.Equal ((scene, paused), (SceneManager.GetActiveScene ().name, ui.isPaused));
	}

	[Fact]
	public void QuitPressedTwiceBeforeTheNextUpdateDoesNotQuit () {
		MenuControler menu = Make<MenuControler> ();
		UIManager ui = Make<UIManager> ();
		// Two quit calls on each script before their next Update are expected to leave the game
		// running.
		menu.quit ();
		menu.quit ();
		ui.quit ();
		ui.quit ();
		menu.SendMessage ("Update");
		ui.SendMessage ("Update");
		Assert.True (Application.isPlaying);
	}
}
