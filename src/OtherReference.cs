/*
 * Holds one Transform reference on this object for other components to read.
 */
using UnityEngine;

public class OtherReference : MonoBehaviour {
	public Transform other;
}
