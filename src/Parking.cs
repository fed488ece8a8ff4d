/*
 * Parking spot that takes a vehicle identified by its collider's tag, freezes it and snaps it to
 * this transform. For "Loader" it shows the unload button, unparents Blocks and pulls the follow
 * camera back; Unload then plays the tipping animation and completes the level. For "Truck" and
 * "Moblie Crane" the level completes three seconds after arrival.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Parking : MonoBehaviour {

	public GameObject UnloadBtn;
	public GameObject Door;
	public GameObject Trail;
	public GameObject Pointer;
	public GameObject Blocks;
	public GameObject camera;
	public GameObject SwitchPointTruck;
	void OnTriggerEnter(Collider other){

		if (other.CompareTag ("Loader")) {
			// The loader's collider sits two levels below the object that holds the controller and
			// Rigidbody. For the crane, one level up is enough.
			other.transform.parent.parent.GetComponent<RCC_CarControllerV3> ().canControl = false;
			// Control is switched off and all constraints are frozen before the pose is
			// overwritten, so physics does not carry the vehicle away from the spot.
			other.transform.parent.parent.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			other.transform.parent.parent.transform.position = transform.position;
			other.transform.parent.parent.transform.rotation = transform.rotation;

			UnloadBtn.SetActive (true);
			Pointer.SetActive (false);
			// With no parent, Blocks no longer follows any later motion of its former parent.
			Blocks.transform.parent = null;
			StartCoroutine (CameraMove ());
		}
		if (other.CompareTag ("Truck")) {
			Pointer.SetActive (false);
			other.transform.parent.parent.GetComponent<RCC_CarControllerV3> ().canControl = false;
			other.transform.parent.parent.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			other.transform.parent.parent.transform.position = transform.position;
			other.transform.parent.parent.transform.rotation = transform.rotation;
			StartCoroutine (CompleteMyLevel ());
		}
		if (other.CompareTag ("Moblie Crane")) {
			
			Pointer.SetActive (false);
			other.transform.parent.GetComponent<RCC_CarControllerV3> ().canControl = false;
			other.transform.parent.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			other.transform.parent.transform.position = transform.position;
			other.transform.parent.transform.rotation = transform.rotation;
			StartCoroutine (CompleteMyLevel ());
		}
	}
	public void Unload(){
		// Each tween starts in the previous tween's OnComplete: the door opens in 1 s, Trail tips
		// over 5 s, waits 1 s, returns over 3 s, and the door closes in 1 s. That is 11 s in total
		// before LevelComplete.
		Door.transform.DOLocalRotate (new Vector3 (0, 0, -90), 1)
			.OnComplete(delegate {
				Trail.transform.DOLocalRotate (new Vector3 (0, 90, -120), 5)
					.OnComplete(delegate {
						Trail.transform.DOLocalRotate (new Vector3 (0, 90, 0), 3).SetDelay(1)
							.OnComplete(delegate {
								Door.transform.DOLocalRotate (new Vector3 (0, 0, 0), 1)
									.OnComplete(delegate{
										GameManager.Instance.LevelComplete();
									});

							});
					});
			});
	}
	IEnumerator CameraMove(){
		
			// Steps the camera distance from 10 toward 15 in increments of 0.1, about 50 steps.
			// Each wait lasts at least one frame, so the total time depends on the frame rate.
			for (float i = 10; i <= 15; i+=0.1f) {
				camera.GetComponent<FollowCamera> ().distance = i;
				yield return new WaitForSeconds (0.01f);
			}
		
	}
	IEnumerator CompleteMyLevel(){
		yield return new WaitForSeconds (3);
		GameManager.Instance.LevelComplete ();
	}
}
