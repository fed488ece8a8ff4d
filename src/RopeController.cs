using UnityEngine;

/// <summary>
/// On a crane's rope, a scaled object: while it is let down, the rope lengthens each physics step, its
/// local y scale growing by speed per second.
/// </summary>
public class RopeController : MonoBehaviour
{
	public float speed = 1f;
	bool down;

	public void DownRope (bool value)
	{
		down = value;
	}

	void FixedUpdate ()
	{
		if (down)
			transform.localScale += new Vector3 (0, speed * Time.fixedDeltaTime, 0);
	}
}
