/*
 * Cut plays a nested DOTween chain: the cutter moves for 10 s, its first child moves for 1 s, and
 * the cutter moves back for 10 s. The chain then destroys the "tree" child and shows a wooden
 * block chosen by count. After that the child is raised and the lifter, its camera and its
 * controls take over. The second cut also completes the level after 3 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class WoodCutter : MonoBehaviour {
	public	GameObject Cutter;
	public	GameObject	Dust;
	public	GameObject cutButton;
	public	GameObject tree;
	public	GameObject woodenBlock1;
	public	GameObject woodenBlock2;
	public	GameObject	Lifter;
	public	GameObject	LifterCam;
	public	GameObject	AnimCam;
	public	GameObject	LifterControlls;
	public	int count;


	public	void	Cut(){
		cutButton.SetActive (false);
		Dust.SetActive (true);
		Cutter.transform.DOLocalMove (new Vector3 (-0.0004100525f, 0.0332502f, -0.0956f), 10, false)
			.OnComplete (delegate {
				Cutter.transform.GetChild(0).transform.DOLocalMove (new Vector3 (0.001196633f , 0.0088f, -0.0009198475f), 1, false)
					.OnComplete (delegate {
						Cutter.transform.DOLocalMove (new Vector3 (-0.0004100525f, 0.0332502f, 0.0992f), 10, false)
							.OnComplete (delegate {
								Dust.SetActive (false);
								// transform.Find searches only the direct children of this object
								// for the name "tree".
								tree = transform.Find ("tree").gameObject;
								Destroy (tree);

								// With count 0 the first block is shown, and with count 1 the
								// second block is shown and completion starts. The count rises at
								// the end of this callback, so a third cut shows no block.
								if (count == 0) {
									woodenBlock1.SetActive (true);
								}

								if (count == 1) {
									woodenBlock2.SetActive (true);
									StartCoroutine (CompleteMyLevel ());
								}
								// The lifter handover runs after every cut, including the last
								// one.
								Cutter.transform.GetChild(0).transform.DOLocalMove (new Vector3 (0.001196633f , 0.01719581f, -0.0009198475f), 1, false)
									.OnComplete (delegate {
										Lifter.SetActive(true);
										LifterCam.SetActive (true);
										AnimCam.SetActive (false);
										LifterControlls.SetActive (true);
									});
								count++;
							});
					});
			});
	}
	IEnumerator CompleteMyLevel(){
		yield return new WaitForSeconds (3);
		GameManager.Instance.LevelComplete ();
	}
}
