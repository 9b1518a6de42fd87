/*
 * Lets the player drag a physics object with the mouse along one world axis at a time. OnMouseDown
 * picks the axis and records the start x and z, OnMouseDrag steers the Rigidbody's velocity toward
 * the cursor on that axis, and OnMouseUp makes it kinematic again. Each frame the object is held
 * at a fixed height with no rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickDrag : MonoBehaviour {

	public bool player;
	public float speed;
	private float directionMinus;
	private float directionPlus;
	private float gameY;
	private float xMinusZ;
	private float xPosition;
	private float zPosition;
	private Rigidbody rb;
	public string nextScene;

	private Vector3 screenPoint;
	private Vector3 xzCheck;

	// Use this for initialization
	void Start () {

		directionMinus = -1f;
		directionPlus = 1f;
		gameY = 0.55f;

		rb = GetComponent<Rigidbody> ();
		// Kept kinematic between drags so physics cannot move the object until it is clicked.
		rb.isKinematic = true;

	}

	void OnMouseDown () {
		
		//converts 3d object to 2d screen position
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		//makes sure it is going in one direction
		xzCheck = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		float xsmall = Mathf.Abs (xzCheck.x);
		float zsmall = Mathf.Abs (xzCheck.z);
		// Positive locks the drag to x, negative to z; an offset of (0.3, _, -0.8) gives 0.3 - 0.8
		// = -0.5, picking z.
		xMinusZ = xsmall - zsmall;

		Debug.Log (xMinusZ);

		// Saved so the other axis can be pinned back to its start value on every drag frame.
		zPosition = transform.position.z;
		xPosition = transform.position.x;

		rb.isKinematic = false;

	}

	void OnMouseDrag () {
		//converts 3d object to 2d screen position
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		//makes sure it is going in one direction
		xzCheck = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		// The three checks run in order, each overwriting velocity: an offset of -0.1 or less
		// gives +speed, 0.1 or more gives -speed, and anything between stops, so the object chases
		// the cursor. At exactly 0 neither branch runs.
		if (xMinusZ > 0) {

			if (xzCheck.x < 0.1) {
				rb.velocity = new Vector3 (directionPlus * speed, 0, 0);
				transform.position = new Vector3 (transform.position.x, transform.position.y, zPosition);
			}

			if (xzCheck.x > -0.1) {
				rb.velocity = new Vector3 (directionMinus * speed, 0, 0);
				transform.position = new Vector3 (transform.position.x, transform.position.y, zPosition);
			}

			if (xzCheck.x < 0.1 && xzCheck.x > -0.1) {
				rb.velocity = new Vector3 (0, 0, 0);
				transform.position = new Vector3 (transform.position.x, transform.position.y, zPosition);
			}

		}

		if (xMinusZ < 0) {

			if (xzCheck.z < 0.1) {
				rb.velocity = new Vector3 (0, 0, directionPlus * speed);
				transform.position = new Vector3 (xPosition, transform.position.y, transform.position.z);
			}

			if (xzCheck.z > -0.1) {
				rb.velocity = new Vector3 (0, 0, directionMinus * speed);
				transform.position = new Vector3 (xPosition, transform.position.y, transform.position.z);
			}

			if (xzCheck.z < 0.1 && xzCheck.z > -0.1) {
				rb.velocity = new Vector3 (0, 0, 0);
				transform.position = new Vector3 (xPosition, transform.position.y, transform.position.z);
			}

		}

	}

	void OnMouseUp () {

		rb.isKinematic = true;

	}

	/// <summary>
	/// Only an object flagged as player loads nextScene on entering a trigger.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (player == true) {
			Debug.Log ("Load Scene");
			SceneManager.LoadScene (nextScene);
		}
	}


	// Update is called once per frame
	void Update () {

		// Runs every frame, undoing any height change or tilt from collisions.
		transform.position = new Vector3(transform.position.x, gameY, transform.position.z);
		transform.rotation = Quaternion.identity;

	}
}
