/*
 * Moves a lifter up and down from two sources. One is the UI buttons, whose pointer callbacks set
 * moveUp and moveDown; the other is the "PalletHand" axis. Both sources move the lifter by
 * moveSpeed per second using Time.deltaTime, so in one step they can add together.
 */
using UnityEngine;
using DG.Tweening;


public class PalletJack : MonoBehaviour
{
	public	GameObject	lifter;
	private	bool		moveUp;
	private bool 		moveDown;
	public	int			StateHand;
	public float minHand;
	public float maxHand;
	private float angle;
	public float moveSpeed = 2f;
	void FixedUpdate ()
    {
		StateHand = (int)ControlFreak2.CF2Input.GetAxis ("PalletHand");

		
		if (moveUp)
        {
			// The log prints the world y, while the limit checks below use the local y.
			print ("Lifter y: " + lifter.transform.position.y);
			// The button limits are fixed at 2.2 and -0.2 local units. Reaching one returns from
			// FixedUpdate, so the axis switch is skipped for that step.
			if (lifter.transform.localPosition.y >= 2.2f)
            {
				return;
			}

			lifter.transform.Translate(Vector3.up *  Time.deltaTime * moveSpeed);
        }

		if (moveDown)
        {
			print ("Lifter y: " + lifter.transform.position.y);
			if (lifter.transform.localPosition.y <= -0.2f)
            {
				return;
			}
			lifter.transform.Translate(Vector3.down *  Time.deltaTime * moveSpeed);
        }
		// The axis is truncated to int, so only full deflection counts. This path uses the minHand
		// and maxHand limits instead of the fixed ones.
		switch (StateHand) {

		case 1:
			if (lifter.transform.localPosition.y >= maxHand) {
				return;
			}
			lifter.transform.Translate (Vector3.up * Time.deltaTime * moveSpeed);
			break;
		case -1:
			if (lifter.transform.localPosition.y <= minHand) {
				return;
			}
			lifter.transform.Translate (Vector3.down * Time.deltaTime * moveSpeed);
			break;
		}

	}

	/// <summary>
	/// Intended for a pointer-down event. The lifter keeps rising until UpPointerUp clears the
	/// flag.
	/// </summary>
	public	void UpPointerDown ()
    {
		moveUp = true;
	}

	public void UpPointerUp ()
    {
		moveUp = false;
	}

	public	void DownPointerDown ()
    {
		moveDown = true;
	}

	public void DownPointerUp ()
    {
		moveDown = false;
	}
}
