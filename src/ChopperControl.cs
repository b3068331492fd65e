/*
 * Moves the chopper each frame according to ChopperState: Drop moves at a fixed speed to _EndPos,
 * PickUp chases the target object or _EndPos, and FlyAway heads to _EndPos. Setting TargetObject
 * switches to PickUp, and setting Speed also recomputes the minimum speed.
 */
using UnityEngine;

public class ChopperControl : MonoBehaviour
{
	public Vector3 _EndPos = Vector3.zero;
	[SerializeField]
	float _Speed = 1f;
	public ChopperAction ChopperState;
	bool _SpeedUpWithDistance;

	Transform mTargetObj;
	float mfMinSpeed;

	// Use this for initialization
	void Start ()
	{
		if (DataHandler.MusicEnabled == 1)
			audio.mute = true;
		// The minimum speed is a fifth of the base speed (1 gives 0.2). It is added so that moves
		// toward _EndPos don't stall when the distance nears zero.
		mfMinSpeed = _Speed / 5;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (ChopperState) {
		case ChopperAction.Drop:
			transform.position = Vector3.MoveTowards (transform.position, _EndPos, _Speed * Time.deltaTime);
			break;
			
		case ChopperAction.PickUp:

			// Speed grows with distance, so the chopper slows as it closes in. The aim point is
			// 2.2 left of and 4.3 above the target, but the distance is measured to the target
			// itself.
			if (mTargetObj != null)
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (mTargetObj.position.x - 2.2f, mTargetObj.position.y + 4.3f, mTargetObj.position.z), (_Speed * Vector3.Distance (transform.position, mTargetObj.position)) * Time.deltaTime);
			else
				transform.position = Vector3.MoveTowards (transform.position, _EndPos, (mfMinSpeed + (_Speed * Vector3.Distance (transform.position, _EndPos))) * Time.deltaTime);
			break;

		case ChopperAction.FlyAway:
			transform.position = Vector3.MoveTowards (transform.position, _EndPos, (mfMinSpeed + (_Speed * Vector3.Distance (transform.position, _EndPos))) * Time.deltaTime);
			break;
		}
	}

	public GameObject TargetObject {
		set {
			mTargetObj = value.transform;		
			ChopperState = ChopperAction.PickUp;
		}
	}
	public float Speed {	
		set {
			_Speed = value;	
			mfMinSpeed = _Speed / 5;
		}
	}

}
