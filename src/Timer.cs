/*
 * Counts down once per second, starting one second after Start, and shows the remaining value.
 * GameOver is called on each tick while time is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public	int time;
	public	Text timeTxt;

	void Start(){
		InvokeRepeating ("UpdateTime", 1, 1);
	}
	void UpdateTime () {
		// Example: starting from 3, the ticks show 2, 1 and 0, and the fourth tick calls GameOver.
		if (time == 0) {
			timeTxt.text = time.ToString();
			GameManager.Instance.GameOver ();
		} else {
			time--;
			timeTxt.text = time.ToString ();
		}
	}
}
