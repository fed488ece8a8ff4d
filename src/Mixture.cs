/*
 * Runs a mixer. On tweens body3 into place, and only when the rotation finishes does it start
 * spinning body2 and show the unload button; off reverses this. Each physics tick, a state taken
 * from the unloading flag or the "Mixture" axis drives the tilt. State 1 tilts body toward minBody
 * while raising emission. State 0 returns it toward maxBody while draining particles.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Mixture : MonoBehaviour
{
	public Transform body;
	public Transform body2;
	public Transform body3; 
	public Button onbtn;
	public Button offbtn;
	public Button unloadbtn;
	public ParticleSystem particle;
	public float minBody;
	public float maxBody;
	private float angle;
	private Vector3 vec;
	public GameObject unload;
	public bool on=false;
	public int StateBody;
	[Header("Mixture Controlls")]
	public float speed=10.0f;
	private bool moveRight=false;
	private bool unloading=false;
	void Start ()
	{
		vec=new Vector3(0,0,0.4f);
		particle.maxParticles=0;
	}

	void Update ()
	{
		if(on){
			body2.Rotate(Vector3.right * Time.deltaTime * speed);
		}
	}
	void FixedUpdate()
	{
		// While unloading is set, the state is forced to 1. Otherwise the axis is truncated to
		// int, so a partial deflection reads 0, and -1 matches no case and leaves the body still.
		StateBody=unloading?1:(int)ControlFreak2.CF2Input.GetAxis("Mixture");
		switch(StateBody){
		case 0:
			angle=body.transform.localEulerAngles.z;
			angle = (angle > 180)? angle - 360 : angle;
			if(angle<maxBody){
				particle.enableEmission=false;
				body.transform.localEulerAngles+=vec;
				if(particle.maxParticles>0){
				particle.maxParticles--;
				}
			}
			break;
		case 1:
			angle=body.transform.localEulerAngles.z;
			angle = (angle > 180)? angle - 360 : angle;
			if(angle>minBody){
				particle.enableEmission=true;
				body.transform.localEulerAngles-=vec;
				// The count grows by one while at most 100, so it tops out at 101.
				if(particle.maxParticles<=100){
					particle.maxParticles++;
				}
			}
			break;
		}
	}

	public void On ()
	{
		offbtn.gameObject.SetActive(true);
		onbtn.gameObject.SetActive(false);
		body3.transform.DOLocalMove(new Vector3(0.05f,1.52f,-0.37f),1,false);
		// on and the unload button wait for this one-second tween to complete.
		body3.transform.DOLocalRotate(new Vector3(0f,90f,7f),1,RotateMode.Fast).SetEase(Ease.Unset).OnComplete(()=>{
			on=true;
			unloadbtn.gameObject.SetActive(true);
		});
	}
	public void off(){
		on=false;
		StateBody=0;
		unloading=false;
		body3.transform.DOLocalRotate(new Vector3(0f,90f,90f),1,RotateMode.Fast).SetEase(Ease.Unset);
		body3.transform.DOLocalMove(new Vector3(0.05f,0.8f,-1.2f),1,false);
		onbtn.gameObject.SetActive(true);
		offbtn.gameObject.SetActive(false);
		unloadbtn.gameObject.SetActive(false);
	}
	public void Unload(){
		if(StateBody==0){
			StateBody=1;
		}else{
		StateBody=0;
		}
		// unloading mirrors the toggled state, so FixedUpdate keeps forcing state 1 until Unload
		// is called again or off clears it.
		unloading=StateBody==1;
	}
}
