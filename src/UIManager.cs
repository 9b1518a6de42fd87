/*
 * Drives a pause menu: Update reapplies isPaused every frame, setting Time.timeScale to 0 and
 * showing pausePanel while paused. The Cancel button or SwitchPause toggles it, and quit sets a
 * flag the next Update turns into Application.Quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {

	public GameObject pausePanel;
	public bool isPaused;
	public bool quitGame;

	// Use this for initialization
	void Start () {

		isPaused = false;
		quitGame = false;

	}

	// Update is called once per frame
	void Update () {

		if(isPaused) {
			PauseGame(true);
		} else {
			PauseGame(false);
		}

		if (Input.GetButtonDown ("Cancel")) {
			SwitchPause();
		}
		if (quitGame) {
			Application.Quit ();
		} else {
			quitGame = false ;
		}
		
	}

	void PauseGame(bool state) {
		if (state){
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
		pausePanel.SetActive(state);
	}

	public void SwitchPause() {
		if (isPaused){ isPaused = false; }
		else { isPaused = true;}
	}

	public void quit () {
		if (quitGame) { quitGame = false;}
		else { quitGame = true;}
	}

	/// <summary>
	/// 1 loads MainMenu and 2 loads LevelSelect, each clearing isPaused; any other value does
	/// nothing.
	/// </summary>
	public void level (int loadScene) {
		if (loadScene == 1) {
			Debug.Log("Set loadScene to 1");
			SceneManager.LoadScene("MainMenu");
			Debug.Log("Loaded Scene MainMenu");
			isPaused = false;
			Debug.Log("Unpaused");
		}
		if (loadScene == 2) {
			Debug.Log("Set loadScene to 2");
			SceneManager.LoadScene("LevelSelect");
			Debug.Log("Loaded Scene LevelSelect");
			isPaused = false;
			Debug.Log("Unpaused");
		}
	}

}
