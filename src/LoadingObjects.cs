/*
 * Counts colliders with the given name inside this trigger and remembers the last one that
 * entered. Each one's first child is hidden while it is inside and shown again when it leaves.
 */
using UnityEngine;

public class LoadingObjects : MonoBehaviour
{
	public string objectName;
	public int no;
	public GameObject gameobject;
	void Start ()
	{
		
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.name==objectName)
		{
			no++;
			gameobject=other.gameObject;
			if(other.transform.childCount>0)
				other.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.gameObject.name==objectName)
		{
			no--;
			if(other.transform.childCount>0)
				other.transform.GetChild(0).gameObject.SetActive(true);
		}
	}
}
