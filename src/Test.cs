/*
 * On each left click, logs the mouse position, its world point and its ray, then moves this object
 * there, using the point's y as the new z.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public Transform pTran;
	public Vector3 mousePos;

	// Use this for initialization
	void Start () {
		pTran = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {


		if (Input.GetMouseButtonDown(0)) {

			Debug.Log (Input.mousePosition);

			mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

			Debug.Log (mousePos);

			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);

			Debug.Log (myRay);

			pTran.position = new Vector3 (mousePos.x, pTran.position.y, mousePos.y);
		}

	}
}
