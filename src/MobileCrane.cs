/*
 * Each physics step, reads three input axes and moves a crane's turret (body), boom (lBow) and two
 * sliding arm sections. Input is ignored while the car controller on the same object has
 * canControl off. Rotation limits are compared as signed degrees, because Euler angles read back
 * as 0..360 are first mapped into -180..180. On start the rope is lowered, and one second later
 * the coroutine switches it back off.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MobileCrane : MonoBehaviour
{

	[Header("Basic Excvator Controlls")] 	
	public	Transform	body;
	public	Transform	lBow;
	public	Transform	arm2;
	public	Transform	arm3;
	public	float		minBody;
	public	float		maxBody;
	public	float		minLBow;
	public	float		maxLBow;
	public	float		maxArmEx;
	public	float		minArmEx;
	public	GameObject	Rope;

	public Vector3 speedY = new Vector3(0, 0.4f, 0);
	public Vector3 speedX = new Vector3(0.4f, 0, 0);
	public Vector3 armspeed = new Vector3(0, 0, 0.01f);

	public	int		StateBody;
	public	int		StateLBow;
	public	int		StateRope;
	public	int		StateArm;
	public float maxrod;
	public float minrod;
	public float currentsize;

	[Header("Sounds Settings")]
	public	AudioClip bodyClip;
	public	AudioSource audBody; 

	private float angle;
	private float yAxis;

	private Vector3 rodsize;
	private GameObject controls;

	
	public string bodycontroll;
	public string LBowRotation;
	public string ropecontroll;
	public string ArmEx;

	public float RopeExtensionSpeed;
	public float RopeShortenSpeed;

	float m_fRopeExtension;
	RCC_CarControllerV3 control;

	void Start()
	{
		// FixedUpdate reads canControl from this reference on every step, so the car controller
		// must sit on the same GameObject.
		control = GetComponent<RCC_CarControllerV3> ();
		Rope.GetComponent<RopeController> ().DownRope (true);
		// StopRope waits one second and then calls DownRope(false), which ends the lowering
		// started on the line above.
		StartCoroutine (StopRope ());
	}
	void FixedUpdate ()
    {

		if (!control.canControl)
			return;
		
		// Axis values are truncated to int, so only a fully deflected axis moves a part; for
		// example 0.9 becomes 0 and does nothing.
		StateBody = (int)ControlFreak2.CF2Input.GetAxis (bodycontroll);
		StateLBow = (int)ControlFreak2.CF2Input.GetAxis (LBowRotation);
		StateArm = (int)ControlFreak2.CF2Input.GetAxis (ArmEx);

		switch (StateBody) {

		case 1:
			angle = body.transform.localEulerAngles.y;
			// A reading of 350 becomes -10 here, so it can be compared against a negative minBody.
			angle = angle > 180 ? angle - 360 : angle;
			if (angle < maxBody) {

				// Each step adds a fixed speedY that is not scaled by time. The limit is checked
				// before the step, so the turret can pass maxBody by up to one step.
				body.localEulerAngles += speedY;
			}
			break;

		case -1:
			angle = body.transform.localEulerAngles.y;
			angle = angle > 180 ? angle - 360 : angle;
			if (angle > minBody) {

				body.localEulerAngles -= speedY;
			}
			break;
		}
		switch (StateLBow) {

		case 1:
			angle = lBow.transform.localEulerAngles.x;
			angle = angle > 180 ? angle - 360 : angle;
			if (angle < maxLBow) {
				
				lBow.localEulerAngles += speedX;
			}
			break;

		case -1:
			angle = lBow.transform.localEulerAngles.x;
			angle = angle > 180 ? angle - 360 : angle;
			if (angle > minLBow) {
				
				lBow.localEulerAngles -= speedX;
			}
			break;
		}
		switch (StateArm) {

		case 1:
			// Case 1 moves arm2 toward maxArmEx first, and only after arm2 has reached it does it
			// move arm3. Case -1 reverses the order, moving arm3 toward minArmEx before arm2.
			if (arm2.localPosition.z > maxArmEx) {
				arm2.localPosition -= armspeed;
			} else if (arm3.localPosition.z > maxArmEx) {
				arm3.localPosition -= armspeed;
			}
			break;
		case -1:
			if (arm3.localPosition.z < minArmEx) {
				arm3.localPosition += armspeed;
			} else if (arm2.localPosition.z < minArmEx) {

				arm2.localPosition += armspeed;

			}
			break;
		}
	}
	IEnumerator StopRope()
	{
		yield return new WaitForSeconds (1f);
		Rope.GetComponent<RopeController> ().DownRope (false);
	}
}
