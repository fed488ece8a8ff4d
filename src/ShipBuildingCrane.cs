/*
 * Each physics step, moves two crane bodies along camera-based directions and scales the rope from
 * three input axes. Each result is clamped per component into its min/max box. Afterwards,
 * follower is snapped to followpoint.
 */
using UnityEngine;

public class ShipBuildingCrane : MonoBehaviour {

	public Transform body1;
	public Transform body2;
	public Transform rope;
	public Transform cam;
	public Transform followpoint,follower;

	public Vector3 body1_min;
	public Vector3 body1_max;

	public Vector3 body2_min;
	public Vector3 body2_max;


	public Vector3 rope_min;
	public Vector3 rope_max;

	public Vector3 direction,rope_direction;

	public float speed;
	public float body1_input;
	public float body2_input;
	public float rope_input;

	public string body1_axis;
	public string body2_axis;
	public string rope_axis;
	void FixedUpdate(){

		body1_input = ControlFreak2.CF2Input.GetAxis (body1_axis);
		body2_input = ControlFreak2.CF2Input.GetAxis (body2_axis);
		rope_input = ControlFreak2.CF2Input.GetAxis (rope_axis);

		// The camera's forward vector is passed through body1's TransformVector, which includes
		// body1's scale, and the result is added to its local position.
		direction = body1.TransformVector (cam.forward);
		body1.localPosition = Clamp (body1.localPosition + direction * body1_input * speed * Time.fixedDeltaTime, body1_min, body1_max);
		direction = body2.TransformVector (cam.right);
		body2.localPosition = Clamp (body2.localPosition + direction* body2_input * speed* Time.fixedDeltaTime , body2_min, body2_max);
		// rope_direction picks which scale axes change, and the signed rope_input decides whether
		// they grow or shrink.
		rope.localScale = Clamp (rope.localScale + rope_direction * rope_input * speed * Time.fixedDeltaTime , rope_min, rope_max);
		follower.position = followpoint.position;
	}
	/// <summary>
	/// Clamps each axis on its own. For example, (5,-1,2) with min (0,0,0) and max (4,4,4) becomes
	/// (4,0,2).
	/// </summary>
	Vector3 Clamp(Vector3 current,Vector3 min, Vector3 max){
		Vector3 clampObject = new Vector3 ();
		clampObject.x = Mathf.Clamp (current.x, min.x, max.x);
		clampObject.y = Mathf.Clamp (current.y, min.y, max.y);
		clampObject.z = Mathf.Clamp (current.z, min.z, max.z);

		return clampObject;
	}
}
