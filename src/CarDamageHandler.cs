/*
 * Lowers the shared DataHandler.TruckHealth on trigger contacts: each OnTriggerEnter subtracts the
 * damage amount, clamps health to 0..1 and sets game over at zero. A 0.1 second coroutine reopens
 * the trigger so one contact costs health once. Awake registers the first instance as Instance,
 * and Start caches the car controller and sets the damage amount.
 */
using UnityEngine;
using System.Collections;

public class CarDamageHandler : MonoBehaviour
{
	
	#region "Vriables"
	
	public Transform Car;

	public Transform triggerCollider;

	private float mfDamageFactor;

	/// <summary>
	/// Copied into mfDamageFactor in Start, so twenty hits take health from 1 to 0.
	/// </summary>
	private float mfResistanceFactor = 0.05f;

	private float mfHealImprovementFactor = 0.01f;

	private CarController mScrCarControllerInstance;

	private bool mbCollsion;

	private bool mbRestart;

	private int micoinCount;
		
	private int miCoinCountForHealth;

	#endregion "Variables"
	
	#region "Unity Callback"
	
	private static CarDamageHandler mScrCarDamageHandlerInstance = null;
	void Awake()
		{
				Instance = this;
		}
	void Start()
		{
				mScrCarControllerInstance = CarController.Inctance;
				mfDamageFactor = mfResistanceFactor;
		}


	float speed = 35f;


	bool CanBeCollide = true;
	void OnTriggerEnter(Collider other)
	{
		if (CanBeCollide) {
			StartCoroutine(WaitForCollision());
			CanBeCollide = false;
			DataHandler.TruckHealth -= mfDamageFactor;
			// With 0.03 left, a hit gives -0.02, which is clamped to 0, so the zero check below
			// can match.
			DataHandler.TruckHealth = Mathf.Clamp01 (DataHandler.TruckHealth);
			if ((DataHandler.TruckHealth == 0) && !DataHandler.GameOver) {
				DataHandler.GameOver = true;
			}	
		}

	}

	IEnumerator WaitForCollision() {

		yield return new WaitForSeconds(0.1f);
		CanBeCollide = true;		
		
	}

		public int CoinCollectedForHealth
		{
		get
		{
			return miCoinCountForHealth;	
		}
		set
		{
			miCoinCountForHealth = value;
		}
	}
	
	IEnumerator Move()
	{
		
		int i = 0;
		// Pulls back first; after five frames it pushes harder and, half the time, adds a spin.
		rigidbody.AddExplosionForce (-2f, rigidbody.position, 0, 0, ForceMode.VelocityChange);
		
		// for 5 frames
		while (i < 5) {
			
			// wait till next frame
			yield return null;
			i++;
		}
		
		
		rigidbody.AddExplosionForce (8f, rigidbody.position, 0, 0, ForceMode.VelocityChange);
		int rand = Random.Range (0, 2);
		
		
		if (rand == 0) {
			rigidbody.AddTorque (Vector3.forward * 60, ForceMode.VelocityChange);
		}
		
		yield return null;
		yield return null;
		
		
	}


	#endregion "Unity Callback"

	#region "Properties"
	
	public static CarDamageHandler Instance
	{
		get 
		{ return mScrCarDamageHandlerInstance; }
		set 
		{
			// Only the first assignment sticks.
			if (mScrCarDamageHandlerInstance == null) 
			{
				mScrCarDamageHandlerInstance = value; 
			}
		}
	}
	
	#endregion "Properties"
	
	
	#region "Private Methods"
	
	

	void ResetCarHealth()
	{
		
		micoinCount = 0;
		BoxCollider col = triggerCollider.GetComponent<BoxCollider>();
		col.size = new Vector3 (3.6f, 2.5f, 1f);
		
	}

	#endregion "Private Methods"
	
}
