/*
 * Drives a crane from three named input axes every physics tick. It slews the body about local y
 * within minBody..maxBody, stretches the rod's y scale between minrod and maxrod, and accumulates
 * a rope extension value. It also pins the rope to the position transform each tick. An inactive
 * rope is enabled only when controls is active.
 */
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;

public class MobileCran : MonoBehaviour
{
	[Header("Basic Excvator Controlls")]
	public Transform body;
	public Transform lBow;

	public float minBody;
	public float maxBody;

	public float minLBow;
	public float maxLBow;

	public int StateBody;
	public int StateLBow;
	public int StateRope;

	public GameObject cranRod;
	public GameObject rope;

	public float maxrod;
	public float minrod;
	public float currentsize;

	public Transform position;
	[Header("Sounds Settings")]
	public AudioClip bodyClip;
	public AudioSource audBody;
	private float angle;
	private float yAxis;
	private Vector3 rodsize;
	public GameObject controls;

	public string bodycontroll;
	public string RopeTrollycontroll;
	public string ropecontroll;

	public float RopeExtensionSpeed;		// Rope extension/retract speed.
	public float RopeShortenSpeed;			// Rope extension/retract speed.

	float	m_fRopeExtension;				// Current rope extension.

	void Start ()
	{
		rodsize=cranRod.transform.localScale;
	}
	void FixedUpdate()
	{
		// Only an inactive rope is touched here, so once enabled it is not turned off by this
		// block.
		if(!rope.activeInHierarchy){
			if(controls.activeInHierarchy)
				rope.SetActive(true);
			else
				rope.SetActive(false);
		}
		// Truncation means each axis must reach a full ±1 to register; partial input reads as 0.
		StateBody=(int)CF2Input.GetAxis(bodycontroll);
		StateLBow=(int)CF2Input.GetAxis(RopeTrollycontroll);
		StateRope=(int)CF2Input.GetAxis(ropecontroll);
		rope.transform.position=position.transform.position;
		// Negating the axis inverts the control: an input of -1 increases the yaw and +1 decreases
		// it.
		switch(-StateBody){
		case 1:
			angle=body.transform.localEulerAngles.y;
			angle = (angle > 180)? angle - 360 : angle;
			if(angle<maxBody){
				// 0.4 degrees per physics tick, so 20 degrees per second at the default 50 Hz
				// step.
				body.transform.localEulerAngles+=new Vector3(0,0.4f,0);
			}
			break;
		case -1:
			angle=body.transform.localEulerAngles.y;
			angle = (angle > 180)? angle - 360 : angle;
			if(angle>minBody){
				body.transform.localEulerAngles-=new Vector3(0,0.4f,0);
			}
			break;
		}
		switch(StateLBow)
		{
		case 1:
			currentsize=cranRod.transform.localScale.y;
			if(currentsize<maxrod){
				// The rod grows 0.04 per tick until scale.y reaches maxrod, which it may pass by
				// less than one step.
				cranRod.transform.localScale+=new Vector3(0,0.04f,0);
			}
			break;
		case -1:
			currentsize=cranRod.transform.localScale.y;
			if(currentsize>minrod){
				cranRod.transform.localScale-=new Vector3(0,0.04f,0);
			}
			break;
		}
		switch(StateRope)
		{
			case 1:
			m_fRopeExtension+=Time.deltaTime*RopeExtensionSpeed;
			break;
			case -1:
			// Retraction runs at the difference of the two speeds. For example, an extension speed
			// of 2 and a shorten speed of 0.5 retract at 1.5 per second.
			m_fRopeExtension-=Time.deltaTime*(RopeExtensionSpeed-RopeShortenSpeed);
			break;
		}
			
		}
	
}
