/*
 * Ends the game as soon as a collider tagged "Phattay" enters this trigger.
 */
using UnityEngine;

public class PhattayDetector : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Phattay")) {
			
			GameManager.Instance.GameOver ();
		}
	}
}
