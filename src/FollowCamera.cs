/*
 * Positions the camera at the end of each frame in one of two modes. In follow mode (Switch 0) it
 * eases its yaw toward the target's yaw, keeps a fixed pitch of Angle, and places itself behind
 * and above the target. A raycast shortens that distance when geometry on lineOfSightMask is in
 * the way. CameraSwitch steps Switch through the cameraSwitchView entries and then back to follow
 * mode.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
	public Transform target;
	public float smooth = 0.3f;
	public Transform[] cameraSwitchView;
	public float distance = 5.0f;
	public float height = 1.0f;
	public float Angle = 20;
	public LayerMask lineOfSightMask = 0;
	private float yVelocity = 0.0f;
	private float xVelocity = 0.0f;
	/// <summary>
	/// 0 selects follow mode; values 1..cameraSwitchView.Length pick entry Switch-1 from the array.
	/// </summary>
	private int Switch=0;
	private Rigidbody rb;
	private float Speed;
	private void LateUpdate()
	{

		if(Switch==0){
		//  angle smoothing on y axis
		float yAngle = Mathf.SmoothDampAngle(this.transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
		float xAngle = Mathf.SmoothDampAngle(this.transform.eulerAngles.x, target.eulerAngles.x+Angle, ref xVelocity, smooth);
		this.transform.eulerAngles = new Vector3(Angle,yAngle,0);

		// Determine the new direction of our emitter and determine if there is something in the way
		Vector3 direction = transform.rotation * -Vector3.forward;
		// The ray starts at the raised target point and points back along the view, so a hit pulls
		// the camera in front of the blocking geometry.
		float targetDist = AdjustLineOfSight(target.position + new Vector3(0, height, 0), direction);

		// Finaly position the crane and set rotation
		this.transform.position = target.position + new Vector3(0, height, 0) + (direction * targetDist);
		}
		else
		{
			transform.position=cameraSwitchView[Switch-1].position;
			// The position snaps at once, but the rotation closes a frame-scaled share of the gap
			// each frame, about 8% at 60 fps.
			transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch-1].rotation, Time.deltaTime * 5.0f);
		}
	}
	public void CameraSwitch(){
		Switch++;
		// With three views, successive calls give 1, 2, 3 and then wrap to 0.
		if(Switch>cameraSwitchView.Length){
			Switch=0;
		}
	}
	private float AdjustLineOfSight( Vector3 target, Vector3 direction)
    	{
		RaycastHit hit;
        	if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        	    return hit.distance;
        	else
        	    return distance;
       		 
	}

}
