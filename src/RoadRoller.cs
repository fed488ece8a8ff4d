using UnityEngine;

public class RoadRoller : MonoBehaviour {

	public Transform wheel;
	public Transform roller;
	public Transform other;
	Quaternion vec;
	void FixedUpdate(){
		vec = roller.rotation;
		vec.z = wheel.rotation.z;
		vec.y = wheel.rotation.y;
		roller.rotation = Quaternion.Lerp(roller.rotation,other.rotation,Time.fixedDeltaTime);
		// Copies wheel's quaternion y into other with x and z zeroed. These are raw components,
		// not angles.
		vec = other.rotation;
		vec.x= 0;
		vec.z = 0;
		vec.y = wheel.rotation.y;
		other.rotation = vec;
	}
}
