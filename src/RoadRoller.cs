/*
 * Each physics step eases the roller's rotation toward other's. It then rebuilds other's rotation
 * with x and z zeroed and y taken from the wheel.
 */
using UnityEngine;

public class RoadRoller : MonoBehaviour {

	public Transform wheel;
	public Transform roller;
	public Transform other;
	Quaternion rotation;
	void FixedUpdate(){
		rotation = roller.rotation;
		rotation.z = wheel.rotation.z;
		rotation.y = wheel.rotation.y;
		// A fraction of fixedDeltaTime (0.02 by default) closes about 2% of the remaining gap on
		// each step.
		roller.rotation = Quaternion.Lerp(roller.rotation,other.rotation,Time.fixedDeltaTime);
		rotation = other.rotation;
		// These are raw quaternion components, not Euler angles.
		rotation.x= 0;
		rotation.z = 0;
		rotation.y = wheel.rotation.y;
		other.rotation = rotation;
	}
}
