/*
 * Logs an error-level message whenever any 2D trigger enters this object.
 */
using UnityEngine;

public class HeadshotChecker : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Arrow") {
		}

		Debug.LogError ("Trigger Enter");
	}
}
