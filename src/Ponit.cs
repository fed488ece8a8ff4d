/*
 * Holds an Assigned flag that is set to false when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ponit : MonoBehaviour {
	public	bool Assigned;
	void Start(){
		Assigned = false;
	}
	void Update(){
	}
}
