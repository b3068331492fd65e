/*
 * Runs the main-menu car showcase. A chopper flies in, opens its doors and lowers a cage holding
 * the chosen car, and swapping cars lifts the cage, re-parents the models and lowers it again.
 * Each step is the completion callback of an Animations.Move or Animations.Rotate call, so it
 * starts only when the previous step ends. Menu buttons are turned off when a sequence starts and
 * back on in OnChopperIn. The last menu car is a special cart that is shown alone, with the cage
 * and chopper renderers hidden, and it skips the cage animations.
 */
using UnityEngine;

public class MainMenuChopperHandler : MonoBehaviour
{
	public Vector3 _ChopperInEndPos,_ChopperUpEndPos,_ChopperStartZPos,_ChopperEndZPos,_ChopperStartZRot,_ChopperEndZRot;

	public GameObject _ChopperDoorL,_ChopperDoorR,_Cage,_CageDoor,_InnerCage,_Holder1,_Holder2,_Holder3;
	
	public Transform _FillTopSpeed,_FillAcce,_FillHandling;

	public GameObject[] MenuCars;

	public Vector3 _CageDownPos;
	
	/// <summary>
	/// The cage rest position and the stat bars' full scale, both captured in Start. Bar widths are
	/// fractions of this x scale.
	/// </summary>
	Vector3 mV3_CageOrigPos,mV3_FillInitialScale;

	/// <summary>
	/// Holds one instance per MenuCars prefab, in the same order; the last one is the special cart.
	/// </summary>
	GameObject[]  mCars;
	GameObject mXmasCart;

	/// <summary>
	/// The previous index is kept so the old model can be handed back to the chopper during a swap.
	/// </summary>
	int mI_CarNo,mI_OldCarNo;

	/// <summary>
	/// mfDelay is 0.3 for the opening sequence and OnChopperIn sets it to 0, so later door, cage
	/// and holder steps start sooner.
	/// </summary>
	float mfDelay = 0.3f;
	float mfDuration = 1f;

	public Renderer[] _ChopperRenders;
	// Use this for initialization
	void Start ()
	{
		mI_CarNo = DataHandler.ChoosenCarNo;
		mV3_CageOrigPos = _Cage.transform.localPosition;
		mCars = new GameObject[MenuCars.Length];
		mV3_FillInitialScale = _FillTopSpeed.localScale;

		// Every car spawns under the chopper at the same local spot, at scale 1.5 and facing
		// forward. Only the selected car is re-parented to _InnerCage.
		for (int i =0; i < mCars.Length; i++) {
			GameObject MenuCar = (GameObject)Instantiate (MenuCars[i]);
			MenuCar.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
			MenuCar.transform.parent = transform;
			MenuCar.transform.localEulerAngles = Vector3.zero;
			MenuCar.transform.localPosition = new Vector3 (0f,-1.25f,2f);
			mCars[i] = MenuCar;
		}

		// The last entry is hidden and placed 4.75 units lower than the others (-6 versus -1.25).
		mXmasCart = mCars [MenuCars.Length - 1];
		mXmasCart.SetActive (false);
		mXmasCart.transform.localPosition = new Vector3 (0f,-6f,2f);
		
		// An index of TotalCars-1 or higher selects the special cart.
		if (mI_CarNo >= DataHandler.TotalCars - 1) {
			OnXmasCart ();		
		} else {
			mCars[mI_CarNo].transform.parent = _InnerCage.transform;
		}
		ChangeCarDeatails ();
		
		// Starts the entry flight. After 0.5 s, ChopperIdleAnim opens the doors, which leads on to
		// DropCage and finally OnChopperIn.
		MoveChoppenInZ ();
		
		// Buttons stay off until the cage has dropped and OnChopperIn runs.
		MainMenu.Instance.DisableAllButtons ();
	}

	void Update ()
	{
	}

	/// <summary>
	/// The special cart skips lifting the cage and goes straight to the swap. Any other car first
	/// lifts the cage, and its completion calls the parameterless ChangeCar.
	/// </summary>
	public void ChangeCar (int pCarNo)
	{
		mI_OldCarNo = mI_CarNo;
		mI_CarNo = pCarNo;
		MainMenu.Instance.DisableAllButtons ();
		if (mI_CarNo >= DataHandler.TotalCars -1) {
			ChangeCar ();
		} else {
			LiftCage ();		
		}
	}
	
	/// <summary>
	/// MoveChopperIn, then MoveChopperUp, then OpenChopperDoor, each started by the previous step's
	/// completion callback.
	/// </summary>
	void MoveChopperIn ()
	{
		Animations.Move (gameObject,transform.position,_ChopperInEndPos,mfDuration,
		                 0f,false,EaseEffect.linear,0,false,false,MoveChopperUp);
	}

	void MoveChopperUp ()
	{
		Animations.Move (gameObject,transform.position,_ChopperUpEndPos,mfDuration,
		                 0.15f,false,EaseEffect.linear,0,false,false,OpenChopperDoor);
	}

	void OpenChopperDoor ()
	{
		// Only the left door's callback carries the sequence on, so DropCage runs once per door
		// opening.
		Animations.Rotate (_ChopperDoorL,_ChopperDoorL.transform.localEulerAngles,new Vector3(0f,0f,359f),mfDuration/3f,
		                   mfDelay,true,EaseEffect.spring,0,false,false,DropCage);
		Animations.Rotate (_ChopperDoorR,_ChopperDoorR.transform.localEulerAngles,new Vector3(0f,0f,0f),mfDuration/3f,
		                   mfDelay,true,EaseEffect.spring,0,false,false,null);
	}

	void DropCage ()
	{
		OpenHolder ();
		SoundManagerCustom.Instance.PlayOneShot(SoundClip.ChooperRope);
		// The cage drops in half of mfDuration (0.5 s); on completion the buttons are turned back
		// on.
		Animations.Move (_Cage,_Cage.transform.localPosition,_CageDownPos,mfDuration/2f,
		                 mfDelay,true,EaseEffect.spring,0,false,false,OnChopperIn);
	}

	void OpenHolder ()
	{
		// The holders open after extra delays of 0.2, 0.25 and 0.3 s on top of mfDelay:
		// 0.5/0.55/0.6 s on the first drop, 0.2/0.25/0.3 s on later ones.
		Animations.Rotate (_Holder1,_Holder1.transform.localEulerAngles,new Vector3(0f,0f,0f),mfDuration/2f,
		                   mfDelay+0.2f,true,EaseEffect.easeOutExpo,0,false,false,null);
		Animations.Rotate (_Holder2,_Holder2.transform.localEulerAngles,new Vector3(0f,0f,0f),mfDuration/2f,
		                   mfDelay+0.25f,true,EaseEffect.easeOutExpo,0,false,false,null);
		Animations.Rotate (_Holder3,_Holder3.transform.localEulerAngles,new Vector3(0f,0f,0f),mfDuration/2f,
		                   mfDelay+0.3f,true,EaseEffect.easeOutExpo,0,false,false,null);
	}

	void OpenCageDoor ()
	{
		Animations.Rotate (_CageDoor,_CageDoor.transform.localEulerAngles,new Vector3(110f,0f,0f),mfDuration/2f,
		                   mfDelay,true,EaseEffect.spring,0,false,false,OnChopperIn);
	}

	void CloseCageDoor ()
	{
		// Starts from the fixed open angle of 110 rather than the current one, and finishes by
		// lifting the cage.
		Animations.Rotate (_CageDoor,new Vector3(110f,0f,0f),new Vector3(0f,0f,0f),mfDuration,
		                   mfDelay,true,EaseEffect.spring,0,false,false,LiftCage);
	}

	void LiftCage ()
	{
		CloseHolder ();
		// The cage returns to the position captured in Start; the completion callback does the
		// actual model swap.
		Animations.Move (_Cage,_Cage.transform.localPosition,mV3_CageOrigPos,mfDuration/2f,
		                 0.1f,true,EaseEffect.spring,0,false,false,ChangeCar);
	}

	void CloseHolder ()
	{
		// Each holder closes in 0.1 s, with delays of 0.1, 0.05 and 0, so the third holder closes
		// first.
		Animations.Rotate (_Holder1,_Holder1.transform.localEulerAngles,new Vector3(0f,78f,0f),0.1f,
		                   0.1f,true,EaseEffect.easeInExpo,0,false,false,null);
		Animations.Rotate (_Holder2,_Holder2.transform.localEulerAngles,new Vector3(0f,78f,0f),0.1f,
		                   0.05f,true,EaseEffect.easeInExpo,0,false,false,null);
		Animations.Rotate (_Holder3,_Holder3.transform.localEulerAngles,new Vector3(0f,78f,0f),0.1f,
		                   0f,true,EaseEffect.easeInExpo,0,false,false,null);
	}

	/// <summary>
	/// Runs once the cage is up, or straight away for the special cart. It refreshes the stat bars
	/// first, then shows the new model.
	/// </summary>
	void ChangeCar ()
	{		
		ChangeCarDeatails (); 
		if (mI_CarNo >= DataHandler.TotalCars -1) {
			OnXmasCart ();	
			// Coming from a normal car, that model leaves the inner cage and returns to its spawn
			// spot under the chopper.
			if(mI_OldCarNo < DataHandler.TotalCars -1)
			{
					mCars[mI_OldCarNo].transform.parent=transform;
					mCars[mI_OldCarNo].transform.localPosition = new Vector3 (0f,-1.25f,2f);	
					
				}	
			// There is no cage animation for the cart, so the buttons come back at once.
			OnChopperIn ();
		} else {
			OnCars();
			// The old model is detached before the new one is attached, so if both indices match,
			// the car still ends up in the cage.
			mCars[mI_OldCarNo].transform.parent = transform;
			mCars[mI_CarNo].transform.parent = _InnerCage.transform;
			
			DropCage ();	
		}

	}

	void OnChopperIn ()
	{
		// From here on, every sequence starts without the initial 0.3 s delay.
		mfDelay = 0f;
		mfDuration = 1f;
		MainMenu.Instance.EnableAllButtons ();
	}

	void MoveChoppenInZ ()
	{
		// The flight takes half of mfDuration (0.5 s), matching the 0.5 s Invoke delay below,
		// while the rotation takes 1 s.
		Animations.Move (gameObject,_ChopperStartZPos,_ChopperEndZPos,mfDuration/2,
		                 0f,false,EaseEffect.easeOutExpo,0,false,false,null);
		Animations.Rotate (gameObject,_ChopperStartZRot,_ChopperEndZRot,1f,
		                   0f,true,EaseEffect.linear,0,false,false,null);
		Invoke ("ChopperIdleAnim", 0.5f);
	}

	void ChopperIdleAnim ()
	{
		// The idle motion bobs 0.05 up and tilts by (0, 2, 3). The tilt uses mfDelay, which is
		// still 0.3 on first entry because OnChopperIn hasn't run yet.
		Animations.Move (gameObject,transform.position,_ChopperEndZPos + new Vector3(0f,0.05f,0f),2.5f,
		                 0f,true,EaseEffect.linear,-1,false,true,null);
		Animations.Rotate (gameObject,_ChopperEndZRot,_ChopperEndZRot + new Vector3(0f,2f,3f),5f,
		                   mfDelay,true,EaseEffect.linear,-1,false,true,null);
		OpenChopperDoor ();
	}

	void ChangeCarDeatails ()
	{
		// Bar widths are x fractions of the full scale, in the order top speed, acceleration,
		// handling. For example, car 2 gives 0.8, 0.6 and 0.65.
		switch (mI_CarNo) {
		case 0:		
			_FillTopSpeed.localScale = new Vector3 (mV3_FillInitialScale.x * 0.6f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillAcce.localScale = new Vector3 (mV3_FillInitialScale.x * 0.4f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillHandling.localScale = new Vector3 (mV3_FillInitialScale.x * 0.5f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			break;
			
		case 1:
			_FillTopSpeed.localScale = new Vector3 (mV3_FillInitialScale.x * 0.7f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillAcce.localScale = new Vector3 (mV3_FillInitialScale.x * 0.5f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillHandling.localScale = new Vector3 (mV3_FillInitialScale.x * 0.55f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			break;
			
		case 2:
			_FillTopSpeed.localScale = new Vector3 (mV3_FillInitialScale.x * 0.8f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillAcce.localScale = new Vector3 (mV3_FillInitialScale.x * 0.6f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillHandling.localScale = new Vector3 (mV3_FillInitialScale.x * 0.65f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			break;
			
		case 3:
			_FillTopSpeed.localScale = new Vector3 (mV3_FillInitialScale.x * 0.9f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillAcce.localScale = new Vector3 (mV3_FillInitialScale.x * 0.75f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillHandling.localScale = new Vector3 (mV3_FillInitialScale.x * 0.8f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			break;
			
		case 4:
			_FillTopSpeed.localScale = new Vector3 (mV3_FillInitialScale.x * 1f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillAcce.localScale = new Vector3 (mV3_FillInitialScale.x * 0.9f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillHandling.localScale = new Vector3 (mV3_FillInitialScale.x * 0.9f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			break;

		case 5:
			_FillTopSpeed.localScale = new Vector3 (mV3_FillInitialScale.x * 0.8f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillAcce.localScale = new Vector3 (mV3_FillInitialScale.x * 0.6f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			_FillHandling.localScale = new Vector3 (mV3_FillInitialScale.x * 0.75f, mV3_FillInitialScale.y, mV3_FillInitialScale.z);
			break;

		default:
			// Any other index leaves the bars unchanged, stores 1 as the chosen car and logs;
			// mI_CarNo itself is not changed.
			DataHandler.ChoosenCarNo = 1;
			Debug.Log ("Out of Range : ");
			break;
		}
	}

	void OnXmasCart ()
	{
		// Hides every model and the inner cage, then shows only the cart and hides the chopper
		// renderers.
		for (int i = 0; i < mCars.Length; i++) {
			mCars[i].SetActive(false);		
		}
		_InnerCage.SetActive (false);
		mXmasCart.SetActive (true);
		for (int i = 0; i < _ChopperRenders.Length; i++) {
			_ChopperRenders[i].enabled = false;
		}
	}

	void OnCars ()
	{

		for (int i = 0; i < _ChopperRenders.Length; i++) {
			_ChopperRenders[i].enabled = true;
		}

		// Every model becomes active again, including those left under the chopper; only the one
		// in _InnerCage rides the cage.
		for (int i = 0; i < mCars.Length; i++) {
			mCars[i].SetActive(true);
		}
		_InnerCage.SetActive (true);
		mXmasCart.SetActive (false);
	}

}
