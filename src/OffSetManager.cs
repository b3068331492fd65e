/*
 * Scrolls the material's main texture offset each frame, resetting each axis to zero after the
 * frame in which it reached 1.
 */
using UnityEngine;

public class OffSetManager : MonoBehaviour 
{
	private float mfXoffset = 0, mfYoffset = 0;
	public float _fSpeedX, _fSpeedY;
	public Material _mMyMaterial;
	
	// Use this for initialization
	void Start () 
	{
		_mMyMaterial.mainTextureOffset = new Vector2(0, 0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Speeds are added per frame, not scaled by deltaTime.
		mfXoffset += _fSpeedX;
		mfYoffset += _fSpeedY;
		
		_mMyMaterial.mainTextureOffset = new Vector2(mfXoffset, mfYoffset);
		
		if (mfXoffset >= 1)
			mfXoffset = 0;
			
		if (mfYoffset >= 1)
			mfYoffset = 0;
	}
}
