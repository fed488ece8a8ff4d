/*
 * Tilts a bulldozer's arm and hand about local x from two input axes, one step of value per
 * physics tick, keeping each part within its min/max angles.
 */
using UnityEngine;

public class BullDozerControls : MonoBehaviour
{
	public Transform arm;
	public Transform hand;
	public float minArm;
	public float maxArm;
	public float minHand;
	public float maxHand;
	public int StateArm;
	public int StateHand;
	[Header ("Sounds Settings")]
	public AudioClip bodyClip;
	public AudioSource audBody;

	float angle;
	public Vector3 value;

	void FixedUpdate()
	{
		// Casting truncates toward zero, so a partial reading such as 0.6 becomes 0 and moves
		// nothing.
		StateArm = (int)ControlFreak2.CF2Input.GetAxis("BulldozerArm");
		StateHand = (int)ControlFreak2.CF2Input.GetAxis("BulldozerHand");

		switch(StateArm)
		{
			case -1:
			    	angle = arm.transform.localEulerAngles.x;
			    	// Local Euler angles read as 0..360, so 350 becomes -10 and can be compared
			    	// against signed limits.
			    	angle = (angle > 180) ? angle - 360 : angle;
			    	// The limit is checked before stepping: with maxArm 30, an angle of 29 and
			    	// value.x 2, the arm ends at 31.
			    	if(angle < maxArm)
			   		 arm.localEulerAngles += value;
			    break;
			case 1:
			    	angle = arm.transform.localEulerAngles.x;
			    	angle = (angle > 180) ? angle - 360 : angle;
			    	if(angle > minArm)
			    	arm.localEulerAngles -= value;
			    break;
		}

		switch(StateHand)
		{
			case 1:
			    	angle = hand.transform.localEulerAngles.x;
			    	angle = (angle > 180) ? angle - 360 : angle;
			    	if(angle < maxHand)
			   		 hand.localEulerAngles += value;
			    break;
			case -1:
			    	angle = hand.transform.localEulerAngles.x;
			    	angle = (angle > 180) ? angle - 360 : angle;
			    	if(angle > minHand)
			    	hand.localEulerAngles -= value;
			    break;
		}



	}
}
