/*
 * Runs an excavator without a hand, where three input axes rotate the body about y by bodyvalue
 * and lBow and arm about z by value. Each part moves one step per physics tick while its axis
 * reads -1 or 1, bounded by its own signed min/max.
 */
using UnityEngine;

public class ExcavatorCutterControl : MonoBehaviour
{

	[Header ("Basic Excvator Controlls")]
	public Transform body;
	public Transform lBow;
	public Transform arm;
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

    /// <summary>
    /// These axis names are polled on every FixedUpdate.
    /// </summary>
    private string bodyRot = "ExcvatorBody";
    private string arm1 = "ExcvatorArm";
    private string arm2 = "ExcvatorForeArm";


    void FixedUpdate ()
	{
		//Body
		StateBody = (int)ControlFreak2.CF2Input.GetAxis (bodyRot);
		StateLBow = (int)ControlFreak2.CF2Input.GetAxis (arm1);
		StateArm = (int)ControlFreak2.CF2Input.GetAxis (arm2);



		switch (StateBody) {
		case 1:
			angle = body.transform.localEulerAngles.y;
			// Angles above 180 compare as negative, so with maxBody 90 a reading of 270 means -90
			// and the body can still turn positive.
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
			// At maxLBow, further input does nothing, and it does not pass to the arm.
			if (angle < maxLBow)
				lBow.localEulerAngles += value;
			break;
		case -1:
			angle = lBow.transform.localEulerAngles.z;
			angle = (angle > 180) ? angle - 360 : angle;
			if (angle > minLBow)
				lBow.localEulerAngles -= value;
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



	}

}
