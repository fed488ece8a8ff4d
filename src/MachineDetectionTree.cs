/*
 * When a tree-tagged collider enters, hides the lifter, its camera and its controls, and enables
 * the animation camera. It then reparents the tree's parent under this object's parent and tweens
 * it over one second into a fixed local pose. Finally it shows the cut button.
 */
using UnityEngine;
using DG.Tweening;
public class MachineDetectionTree : MonoBehaviour
{
	public GameObject cutBtn;
	public GameObject Lifter,LifterCam,AnimCam;
	public GameObject LifterControlls;
	void OnTriggerEnter (Collider other)
	{
		if(other.CompareTag("tree"))
		{	
			Lifter.SetActive(false);
			LifterCam.SetActive(false);
			AnimCam.SetActive(true);
			LifterControlls.SetActive(false);
			other.transform.parent.parent=transform.parent;
			other.transform.parent.transform.DOLocalMove(new Vector3(0.0932f,0f,0.0207f),1,false);
			other.transform.parent.transform.DOLocalRotate(new Vector3(0,0,0),1,RotateMode.Fast);
			cutBtn.SetActive(true);
		}
	}

}
