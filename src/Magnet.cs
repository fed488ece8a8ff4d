/*
 * Each frame, while within distance of the magnet, pushes this Rigidbody toward it with force
 * proportional to the offset. Objects farther away but still in range are pulled harder.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
	
	public Transform magnet;
	public Rigidbody rb;
	private Transform trans;
	public float forceFactor = 10f;
	public float distance = 10f;
	public string tag_hook="Hook";
	// Use this for initialization
	void Start () {

	
		trans = transform;
		rb=GetComponent<Rigidbody>();
			
	}
	
	// Update is called once per frame
	void Update () {

		if(Vector3.Distance(magnet.position, trans.position) < distance) {
			rb.AddForce((magnet.position - trans.position) * forceFactor * Time.smoothDeltaTime);
		}
	}
}
