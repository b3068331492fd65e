/*
 * Holds the truck's top speed and torque and, in Start, hands them to BoostHandler as the normal
 * values. Inctance keeps the first awoken controller until it is destroyed, since
 * UnityEngine.Object's == then counts it as null.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
	public float _MaxForwardSpeed, _MaxTorque;

	private static CarController mScrCarControllerInstance = null;

	void Awake ()
	{
		Inctance = this;
	}

	void Start ()
	{
		// BoostHandler restores these values when a boost ends.
		BoostHandler.Instance.NormalSpeed (_MaxTorque, _MaxForwardSpeed);
	}

	public static CarController Inctance
	{
		get { return mScrCarControllerInstance; }
		set
		{
			if (mScrCarControllerInstance == null)
				mScrCarControllerInstance = value;
		}
	}
}
