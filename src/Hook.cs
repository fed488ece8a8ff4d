/*
 * On a collision with an object tagged PickAble, parents it to this object and destroys its
 * Rigidbody, so it moves with the hook.
 */
using UnityEngine;

public class Hook : MonoBehaviour {

	void OnCollisionEnter(Collision other){
		print("Collision with : "+other.gameObject.name);
		if(other.gameObject.tag=="PickAble"){
			print("Collisio with obj");
			other.gameObject.transform.parent=gameObject.transform;
			Rigidbody rg=other.gameObject.GetComponent<Rigidbody>();
			Destroy(rg);
		}
	}

}
