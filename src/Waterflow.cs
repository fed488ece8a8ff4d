/*
 * Scripted fire-truck sequence. When the player enters, control is cut and the truck is stopped.
 * After 1 s the water thrower turns toward the fire and the cameras switch. Water starts once the
 * aim tween ends, the fire is hidden 10 s later, the water stops 0.2 s after that, and the level
 * completes 5 s later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Waterflow : MonoBehaviour
{
	public	Transform water_thrower;
	public	ParticleSystem water;
	public GameObject firettruck;
	public	GameObject fire;
	public	GameObject truckCamera;
	public	GameObject AnimationCamera;
	public	Transform fireLookAt;
	
	void Start ()
    {
	}
	
	void OnTriggerEnter (Collider other)
    {
		if (other.CompareTag ("Player")) 
		{
			firettruck.GetComponent<RCC_CarControllerV3> ().canControl = false;
			// Control is already off, so zeroing the velocity stops the truck's current motion.
			firettruck.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			StartCoroutine (TruckWait ());

		}
	}
	IEnumerator TruckWait()
	{
		yield return new WaitForSeconds (1);
		// The tween runs alongside the coroutine, so the camera switch below happens at once
		// rather than after the aim. Emission begins about 2.5 s into the 10 s wait.
		water_thrower.DOLookAt (fireLookAt.position, 2.5f).OnComplete (delegate {	

			// emission is a module struct; setting enabled on this copy still changes the particle
			// system.
			var emit = water.emission;
			emit.enabled = true;
		});
        AnimationCamera.SetActive(true);
        truckCamera.SetActive(false);
		yield return new WaitForSeconds (10);
		fire.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		var emit2 = water.emission;
		emit2.enabled = false;
		yield	return	new	WaitForSeconds(5);
		GameManager.Instance.LevelComplete ();
	}
}
