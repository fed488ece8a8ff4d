/*
 * Fuel gauge. Each late update turns the needle in proportion to the car's speed truncated to an
 * integer, so faster driving uses fuel sooner. At 60 degrees the needle's parent starts pulsing.
 * At 80 degrees, if Reached has been called, the engine is killed, the pulse is stopped and
 * onFuelEnd fires; otherwise GameOver is called. TimeFormat runs a separate clock label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class Petrol : MonoBehaviour
{

	public Transform FuelNeedle;
	public float factor = 0.1f;
	public Text time;
	public Rigidbody car;
	public RCC_CarControllerV3 rcc;

	public float decrement;
	float FuelNeedleRotation;
	Vector3 vec;
	bool fuelEmpty;
	public UnityEvent onFuelEnd;
	bool blink;
	bool reached;
	int timer;

	void Start ()
	{
		vec = FuelNeedle.transform.eulerAngles;
        if (!rcc) {
			rcc = car.GetComponent <RCC_CarControllerV3>();
		}
		TimeFormat ();
	}

	void LateUpdate ()
	{
		

        // Example: at speed 25 the rotation rate is 25/5*80 = 400. With factor 0.1 and a 0.02 s
        // frame, the needle moves 0.8 degrees.
        decrement = (int)rcc.speed;

        if (FuelNeedle && !fuelEmpty) {
			vec = FuelNeedle.transform.eulerAngles;
			FuelNeedleRotation = (decrement/5) * 80f;
			vec.z += (FuelNeedleRotation * Time.deltaTime * factor);
			FuelNeedle.transform.eulerAngles = vec;

			if (vec.z >= 80) {
				if (reached) {
					
					rcc.KillEngine ();
					FuelNeedle.parent.DOKill ();
					FuelNeedle.parent.DOScale (1, 1);
					fuelEmpty = true;

					onFuelEnd.Invoke ();
				} else {
					GameManager.Instance.GameOver ();

				}
			}

			if(!blink && vec.z >= 60){
				// The blink flag makes sure the endless yoyo scale tween is started only once. The
				// DOKill at the end removes it before the scale goes back to 1.
				FuelNeedle.parent.DOScale (1.25f, 1).SetLoops (-1, LoopType.Yoyo);
				blink = true;
			}
		}

	}



	/// <summary>
	/// Reschedules itself every 0.25 s, counting the ticks and showing the time they add up to.
	/// </summary>
	public void TimeFormat(){
		timer++;
		// Each tick is a quarter second, and Seconds drops the fraction: timer 10 is 2.5 s and
		// shows 00:00:02.
		System.TimeSpan t = System.TimeSpan.FromSeconds(timer*0.25f);
		time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);

		Invoke ("TimeFormat", 0.25f);
	}
	public void Reached(){
		reached = true;
	}
}
