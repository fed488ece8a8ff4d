/*
 * Joins a colliding object tagged connectedTag to this Rigidbody through that object's
 * CharacterJoint, and Update carries out a Detach request by destroying the joint and untagging
 * the object.
 */
using UnityEngine;

public class Connectable : MonoBehaviour
{
	public string connectedTag;
	[HideInInspector]
	public GameObject currentConnected;
	bool isConnect;
	/// <summary>
	/// If Detach is called while nothing is connected, this stays true, so the next connection is
	/// released one frame later.
	/// </summary>
	bool isButtonPressed;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isConnect && isButtonPressed)
		{
			Destroy(currentConnected.GetComponent<CharacterJoint>());
			currentConnected.tag = "Untagged";
			isConnect = false;
			isButtonPressed = false;
		}
	}

	

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == connectedTag)
		{
			// The colliding object must already carry a CharacterJoint.
			col.gameObject.GetComponent<CharacterJoint>().connectedBody = gameObject.GetComponent<Rigidbody>();
			currentConnected = col.gameObject;
			isConnect = true;
		}
	}

	public void Detach()
	{
		isButtonPressed = true;
	}
}
