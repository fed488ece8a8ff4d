/*
 * Cutting trigger that counts physics steps during which a "Cutter" stays inside; Upper and Lower
 * choose which counter is used. At 100 upper steps, Upperbranch's Rigidbody is made non-kinematic
 * and LowerDetector is activated. At 100 lower steps, the lower branch is freed, tilted and
 * reported to Level1AI.treeCounter. When the cutter leaves, the particles stop and the renderer
 * shows again.
 */
using UnityEngine;
using DG.Tweening;

public class TreeCuttingDetector : MonoBehaviour {
	public	GameObject Upperbranch;
	public	GameObject LowerBranch;
	public	GameObject particle;
	public	GameObject LowerDetector;
	public	GameObject Main;
	public	bool Lower;
	public	bool Upper;
	public	int upperCount;
	public	int Lowercount;

	void OnTriggerStay(Collider other){
		if (Upper) {
			if (other.CompareTag ("Cutter")) {
				
				GetComponent<Renderer> ().enabled = false;
				// Counters rise once per stay callback and are never reset on exit, so progress
				// carries over. At the default 0.02 s step, 100 counts take 2 s of contact.
				upperCount++;
				particle.GetComponent<ParticleSystem> ().enableEmission = true;
				if (upperCount >= 100) {
					Upperbranch.GetComponent<Rigidbody> ().isKinematic = false;
					particle.GetComponent<ParticleSystem> ().enableEmission = false;
					// Disabling this object's BoxCollider ends further stay callbacks from it.
					GetComponent<BoxCollider> ().enabled = false;
					LowerDetector.SetActive (true);
				}
			}
		}
		if (Lower) {
			if (other.CompareTag ("Cutter")) {

				GetComponent<Renderer> ().enabled = false;
				Lowercount++;
				particle.GetComponent<ParticleSystem> ().enableEmission = true;
				if (Lowercount >= 100) {
					
					particle.GetComponent<ParticleSystem> ().enableEmission = false;
					GetComponent<BoxCollider> ().enabled = false;
					LowerBranch.GetComponent<Rigidbody> ().isKinematic = false;
					// A zero duration applies the tilt without animating it.
					LowerBranch.transform.DOLocalRotate (new Vector3 (0, 0, 17.377f), 0);
					Main.GetComponent<Level1AI> ().treeCounter ();
				}
			}
		}
	}
	void OnTriggerExit(Collider other){
		if (other.CompareTag ("Cutter")) {
			
			
			particle.GetComponent<ParticleSystem> ().enableEmission = false;
			GetComponent<Renderer> ().enabled = true;
		}
	}
}
