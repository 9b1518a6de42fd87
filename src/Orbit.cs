using UnityEngine;

public class Orbit : MonoBehaviour {

	public GameObject orbitObject;
	public float speed;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		OrbitAround ();
	}

	void OrbitAround() {
		// Scaled by deltaTime, so orbiting stops while Time.timeScale is 0.
		transform.RotateAround (orbitObject.transform.position, Vector3.down, speed * Time.deltaTime);
	}

}
