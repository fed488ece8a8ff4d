/*
 * Tilts a trailer body about local z by a fixed step each physics tick, raising it toward maxBody
 * in state 0 and lowering it toward minBody in state 1. UnloadLoader flips the state. While the
 * tilt is negative, the sand particle budget scales with the tilt.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{	
	[Header("Trailer Controlls")]
	public GameObject trailer;
	public GameObject trailerDoor;
	public ParticleSystem sandParticles;

	public PhysicMaterial maxfriction;
	public float minBody;
	public float maxBody;
	public float angle;
	public int StateBody;
	public Transform body;
	public Transform door;
	private Vector3 vec;
	private float percentage;
	public int maxparticles=1000;
	public void UnloadLoader(){
		StateBody = StateBody == 0 ? 1 : 0;
	}
	void Start(){
		vec=new Vector3(0,0,0.4f);
		StateBody=0;
	}
	void FixedUpdate(){
		switch(StateBody){
			case 0:
				angle=body.transform.localEulerAngles.z;
				// Euler angles read back in 0..360, so values over 180 become negative. For
				// example, 350 becomes -10, which matches the signed limits.
				angle = (angle > 180)? angle - 360 : angle;
				if(angle<maxBody){
					body.transform.localEulerAngles+=vec;
					// The door turns twice the body's 0.4 degree step.
					door.transform.localEulerAngles+=vec*2.0f;
					PercentageParticle(angle);
				}
				break;
			case 1:
				angle=body.transform.localEulerAngles.z;
				angle = (angle > 180)? angle - 360 : angle;
				if(angle>minBody){
					body.transform.localEulerAngles-=vec;
					door.transform.localEulerAngles-=vec*2.0f;
					PercentageParticle(angle);
				}
				break;
		}
	}
	public void PercentageParticle(float angle){
		if(angle<0){
			// With a negative minBody, an angle of -15 and a minBody of -30 give 0.5, so 500 of
			// 1000 particles. The emitter is shown only above 50.
			percentage=angle/minBody;
			sandParticles.maxParticles=(int)(maxparticles*percentage);
			if(sandParticles.maxParticles>50){
				sandParticles.gameObject.SetActive(true);
			}
			else{
				sandParticles.gameObject.SetActive(false);
			}
		}
	}
}
