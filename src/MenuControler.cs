/*
 * Menu buttons call quit to toggle a flag that the next Update turns into Application.Quit, and
 * level to load a scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuControler : MonoBehaviour {
	
	public bool quitGame;

	// Use this for initialization
	void Start () {

		quitGame = false;

	}

	// Update is called once per frame
	void Update () {

		if (quitGame) {
			Application.Quit ();
		} else {
			quitGame = false ;
		}

	}

	public void quit () {
		if (quitGame) { quitGame = false;}
		else { quitGame = true;}
	}

	public void level (string loadScene) {
		SceneManager.LoadScene (loadScene);
		Debug.Log ("Loaded Scene " + loadScene);
	}

}
