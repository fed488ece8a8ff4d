/*
 * Ends the game two seconds after a player, crane, loader or truck collider enters this water
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class WaterDetector : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		// Each matching collider starts its own coroutine, so several colliders entering lead to
		// several GameOver calls.
		if (other.CompareTag ("Player") || other.CompareTag ("Moblie Crane")||other.CompareTag ("Loader")||other.CompareTag ("Truck")) {
			StartCoroutine (MakeGameOver ());
		}
	}

	IEnumerator MakeGameOver(){
		yield return new WaitForSeconds (2);
		GameManager.Instance.GameOver ();
	}
}
