using UnityEngine;

/// <summary>
/// Positions and spins a wheel mesh from its WheelCollider, since the collider itself draws
/// nothing.
/// </summary>
public class WheelController : MonoBehaviour
{
	public WheelCollider _WheelCollider;
	public LayerMask _Layer;
	Transform mTWheel;
	float mfInitialSoccerPosition;
	bool mB_XmasCar;
	// Use this for initialization
	void Start ()
	{
		mTWheel = transform;
		if (DataHandler.ChoosenCarNo >= DataHandler.TotalCars-1) {
			mB_XmasCar = true;		
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		WheelRotation ();
	}

	void WheelRotation ()
	{
		
		// The last car index skips spinning. At 60 rpm the mesh turns 360 degrees per second.
		if (!mB_XmasCar)
			mTWheel.Rotate (new Vector3 (((_WheelCollider.rpm / 60f) * 360) * Time.deltaTime, 0f, 0f));
		
		RaycastHit mHit;
		Vector3 mFianlPos = Vector3.zero;
		// On ground within reach, the wheel centre sits one radius above the hit point.
		if (Physics.Raycast(_WheelCollider.transform.position,-_WheelCollider.transform.up,out mHit,_WheelCollider.radius + _WheelCollider.suspensionDistance,_Layer.value)) {
			mFianlPos = mHit.point + _WheelCollider.transform.up * (_WheelCollider.radius);
		} else {
			// In the air the wheel eases toward full suspension extension at 0.5 units per second,
			// not snapping.
			mFianlPos = Vector3.MoveTowards(mTWheel.position,_WheelCollider.transform.position-(_WheelCollider.transform.up * _WheelCollider.suspensionDistance),Time.deltaTime*0.5f);
		}
		mTWheel.position = mFianlPos;
	}

}
