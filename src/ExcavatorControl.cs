/*
 * Runs an excavator whose four input axes rotate the body about y and lBow, arm and hand about z,
 * in fixed steps per physics tick, each held between its signed min/max angles. When lBow reaches
 * a limit, the same input keeps moving the arm. A collision with a PickAble object while handObj
 * is tagged Hand attaches that object to handObj and turns off the hand's box collider. A
 * coroutine turns that collider back on five seconds later.
 */
using UnityEngine;
using System.Collections;

public class ExcavatorControl : MonoBehaviour
{

	[Header ("Basic Excvator Controlls")]
	public Transform body;
	public Transform lBow;
	public Transform arm;
	public Transform hand;
	public float minBody;
	public float maxBody;
	public float minLBow;
	public float maxLBow;
	public float minArm;
	public float maxArm;
	public float minHand;
	public float maxHand;
	public int StateBody;
	public int StateLBow;
	public int StateArm;
	public int StateHand;
	[Header ("Sounds Settings")]
	public AudioClip bodyClip;
	public AudioSource audBody;

	float angle;

	[Header ("Hand Controlls")]
	public GameObject handObj;
	public Transform objPosition;
	public Transform pickParent;
	public GameObject pickObject;
	public Transform projector;
	public Transform pos;
	public Vector3 value;
	public Vector3 bodyvalue;


	void OnCollisionEnter (	Collision other)
	{
		if (other.gameObject.tag == "PickAble" && handObj.gameObject.tag == "Hand") {
			pickObject = other.gameObject;
			PickObject ();
			StartCoroutine (EnableCollider ());
		}
	}

	void PickObject ()
	{
		// The hand collider stays off while the object is attached, so contacts through it stop
		// until EnableCollider turns it back on.
		hand.GetComponent<BoxCollider> ().enabled = false;
		Rigidbody rb = pickObject.GetComponent<Rigidbody> ();
		// Removing the Rigidbody keeps physics from moving the object once it is parented, and
		// Unity carries out the Destroy at the end of the frame.
		Destroy (rb);
		pickObject.transform.parent = handObj.transform;
		// Position is set after parenting, so the object snaps to objPosition in world space and
		// then follows handObj.
		pickObject.transform.position = objPosition.transform.position;
	}

	IEnumerator EnableCollider ()
	{
		yield return new WaitForSeconds (5);
		hand.GetComponent<BoxCollider> ().enabled = true;
	}





	void FixedUpdate ()
	{
		// Unity's null check on object references lets either one stay unassigned.
		if (projector && pos) {
			projector.position = pos.position;
		}
		//Body

		StateBody = (int)ControlFreak2.CF2Input.GetAxis ("ExcvatorBody");
		StateLBow = (int)ControlFreak2.CF2Input.GetAxis ("ExcvatorArm");
		StateArm = (int)ControlFreak2.CF2Input.GetAxis ("ExcvatorForeArm");
		StateHand = (int)ControlFreak2.CF2Input.GetAxis ("ExcvatorHand");

		switch (StateBody) {
		case 1:
			angle = body.transform.localEulerAngles.y;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle < maxBody)
				body.localEulerAngles += bodyvalue;
			break;
		case -1:
			angle = body.transform.localEulerAngles.y;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle > minBody)
				body.localEulerAngles -= bodyvalue;
			break;
		}

		switch (StateLBow) {
		case 1:
			angle = lBow.transform.localEulerAngles.z;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle < maxLBow)
				lBow.localEulerAngles += value;
			else {
				angle = arm.transform.localEulerAngles.z;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle < maxArm)
					arm.localEulerAngles += value;
			}
			break;
		case -1:
			angle = lBow.transform.localEulerAngles.z;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle > minLBow)
				lBow.localEulerAngles -= value;
			else {
				angle = arm.transform.localEulerAngles.z;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle > minArm)
					arm.localEulerAngles -= value;
			}
			break;
		}

		switch (StateArm) {
		case 1:
			angle = arm.transform.localEulerAngles.z;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle < maxArm)
				arm.localEulerAngles += value;
			break;
		case -1:
			angle = arm.transform.localEulerAngles.z;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle > minArm)
				arm.localEulerAngles -= value;
			break;
		}

		switch (StateHand) {
		case 1:
			angle = hand.transform.localEulerAngles.z;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle < maxHand)
				hand.localEulerAngles += value * 2;
			break;
		case -1:
			angle = hand.transform.localEulerAngles.z;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle > minHand)
				hand.localEulerAngles -= value * 2;
			break;
		}
	}
}
