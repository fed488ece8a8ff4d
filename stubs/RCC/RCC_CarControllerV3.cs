// Small working replacement of the car physics asset's vehicle controller, RCC_CarControllerV3 (global
// namespace, as the scripts name it), written from the calls in src/. It sits beside the vehicle's
// Rigidbody: while it can be controlled and its engine runs, the CF2 axis "Vertical" accelerates the
// vehicle along its forward; speed is the body's speed in km/h.
using ControlFreak2;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	public float speed;
	public float acceleration = 5f;
	bool engineRunning = true;

	public void KillEngine()
	{
		engineRunning = false;
	}

	void FixedUpdate()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if (canControl && engineRunning)
			body.velocity += transform.forward * (CF2Input.GetAxis("Vertical") * acceleration * Time.fixedDeltaTime);
		speed = body.velocity.magnitude * 3.6f;
	}
}
