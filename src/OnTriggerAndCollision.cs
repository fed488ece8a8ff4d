/*
 * Fires the On_Trigger event when a collider enters, stays in or leaves this trigger, but only for
 * the phase chosen in onTrigger. The otherTag filter applies only when useTag is set.
 * hide_otherobect instead deactivates the matching object before firing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class OnTriggerAndCollision : MonoBehaviour {
    public enum CaseTrigger
    {
        OnTriggerEnter,
        OnTriggerStay,
        OnTriggerExit,
    }

    public bool useTag;
    public string otherTag = "Player";
    public bool usefade;
    public bool hide_otherobect;

   	public CaseTrigger onTrigger;

	public UnityEvent On_Trigger;

	void OnTriggerEnter(Collider other){
		if (onTrigger == CaseTrigger.OnTriggerEnter) {

			// A tag match with hide_otherobect set wins over the other rules: it fires even when
			// useTag is off.
			if (hide_otherobect && other.CompareTag (otherTag)) {
				other.gameObject.SetActive (false);
				On_Trigger.Invoke ();

			} else {
				if (useTag && other.CompareTag (otherTag)) {
					// On enter, usefade blocks firing for tagged colliders. The stay and exit
					// handlers never read usefade.
					if (!usefade) {
						On_Trigger.Invoke ();
					}
				}
				if (!useTag) {
					
					On_Trigger.Invoke ();
				}
			}
		}
	}
	void OnTriggerStay(Collider other){
		if (onTrigger == CaseTrigger.OnTriggerStay) {
			if (useTag && other.CompareTag (otherTag)) {
				// In stay mode the event fires once for every physics step that the collider stays
				// inside.
				On_Trigger.Invoke ();
			}
			if (!useTag) {
				On_Trigger.Invoke ();
			}
		}
	}
	void OnTriggerExit(Collider other){
		if (onTrigger == CaseTrigger.OnTriggerExit) {
			if (useTag && other.CompareTag (otherTag)) {
				On_Trigger.Invoke ();
			}
			if (!useTag) {
				On_Trigger.Invoke ();
			}
		}
	}
}
