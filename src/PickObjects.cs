/*
 * On each collision, logs success if the other object is tagged "Loader" and failure for any other
 * tag; nothing else changes.
 */
using UnityEngine;

public class PickObjects : MonoBehaviour {
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Loader") {
			print ("Mission Done");
		} else {
			print ("Mission Failed");

		}
	}
}
