/*
 * Waits DelayTime seconds after Start, then moves the object at the given per-second speeds for
 * 0.8 seconds, then plays FireWorkEffect and destroys the object 0.8 seconds later.
 */
using UnityEngine;

public class MoveTheParticle : MonoBehaviour {

	public float SpeedX;
	public float SpeedY;
	public float SpeedZ;

	private float startTime;
	private bool isTriger=false;
	
	public ParticleSystem FireWorkEffect;
	public float DelayTime;
	
	float DelayStartTime;
	bool DelayTriger;


	void Start ()
	{
	DelayTriger = true;
	DelayStartTime = Time.time;
	
	}
	

	void Update()
	{
		


	if(DelayTriger)
	{
		if(Time.time - DelayStartTime>DelayTime)
		{
			isTriger = true;
			startTime = Time.time;
			DelayTriger = false;
		}
	}
	
	if(isTriger)
	{
		if(Time.time - startTime<0.8f)
		{
			transform.Translate(new Vector3(SpeedX,SpeedY,SpeedZ) * Time.deltaTime);
		}
		else
		{
		//start particles
		FireWorkEffect.Play();
		
		
		//destory the moving object
		
		Destroy(gameObject, 0.8f);
		// Clearing the flag stops Play and Destroy from being called again on later frames.
		isTriger =false;
		}
	}
	
	}
}
