using System;
using UnityEngine;

/// <summary>
/// Tweens an object's position or euler angles. Each Move or Rotate adds one Animations to the
/// object that it moves, which removes itself when done.
/// </summary>
public class Animations : MonoBehaviour
{
	Vector3 mV3_From, mV3_To;
	float mfDuration, mfDelay, mfTime;
	bool mbLocal, mbRotate, mbPingPong;
	int mILoop;
	EaseEffect mEase;
	Action mOnComplete;

	/// <summary>
	/// After pDelay, moves the position (local position when pLocal) from pFrom to pTo over
	/// pDuration, then calls pOnComplete. pLoop -1 repeats for ever, back and forth with pPingPong;
	/// 0 plays once.
	/// </summary>
	public static void Move (GameObject pObj, Vector3 pFrom, Vector3 pTo, float pDuration, float pDelay, bool pLocal,
	                         EaseEffect pEase, int pLoop, bool pUnused, bool pPingPong, Action pOnComplete)
	{
		Add (pObj, false, pFrom, pTo, pDuration, pDelay, pLocal, pEase, pLoop, pPingPong, pOnComplete);
	}

	/// <summary>
	/// As Move, for the euler angles.
	/// </summary>
	public static void Rotate (GameObject pObj, Vector3 pFrom, Vector3 pTo, float pDuration, float pDelay, bool pLocal,
	                           EaseEffect pEase, int pLoop, bool pUnused, bool pPingPong, Action pOnComplete)
	{
		Add (pObj, true, pFrom, pTo, pDuration, pDelay, pLocal, pEase, pLoop, pPingPong, pOnComplete);
	}

	static void Add (GameObject pObj, bool pRotate, Vector3 pFrom, Vector3 pTo, float pDuration, float pDelay, bool pLocal,
	                 EaseEffect pEase, int pLoop, bool pPingPong, Action pOnComplete)
	{
		Animations anim = pObj.AddComponent<Animations> ();
		anim.mbRotate = pRotate;
		anim.mV3_From = pFrom;
		anim.mV3_To = pTo;
		anim.mfDuration = pDuration;
		anim.mfDelay = pDelay;
		anim.mbLocal = pLocal;
		anim.mEase = pEase;
		anim.mILoop = pLoop;
		anim.mbPingPong = pPingPong;
		anim.mOnComplete = pOnComplete;
	}

	void Update ()
	{
		mfTime += Time.deltaTime;
		if (mfTime < mfDelay)
			return;
		float t = Mathf.Clamp01 ((mfTime - mfDelay) / mfDuration);
		if (t < 1f) {
			Apply (mV3_From + (mV3_To - mV3_From) * Ease (t));
			return;
		}
		Apply (mV3_To);
		if (mILoop == 0) {
			Destroy (this);
			if (mOnComplete != null)
				mOnComplete ();
			return;
		}
		// Another round starts at once; a ping-pong round goes back.
		mfTime = mfDelay;
		if (mbPingPong) {
			Vector3 from = mV3_From;
			mV3_From = mV3_To;
			mV3_To = from;
		}
	}

	void Apply (Vector3 pValue)
	{
		if (mbRotate) {
			if (mbLocal)
				transform.localEulerAngles = pValue;
			else
				transform.eulerAngles = pValue;
		} else if (mbLocal)
			transform.localPosition = pValue;
		else
			transform.position = pValue;
	}

	float Ease (float t)
	{
		switch (mEase) {
		case EaseEffect.spring:
			// Overshoots, swings back and settles at 1.
			return 1f - Mathf.Cos (t * 3f * Mathf.PI) * (1f - t) * (1f - t);
		case EaseEffect.easeInExpo:
			return Mathf.Pow (2f, 10f * (t - 1f));
		case EaseEffect.easeOutExpo:
			return 1f - Mathf.Pow (2f, -10f * t);
		default:
			return t;
		}
	}
}
