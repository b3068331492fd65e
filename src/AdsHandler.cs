/*
 * Allows a full-screen ad request only after the interval has passed since the last allowed one,
 * then sets the interval to 45 seconds; other request types always pass.
 */
using UnityEngine;

public class AdsHandler : MonoBehaviour {
	
	private float mfPrevAdsShownTime;
	
	public float _fAdsDisplayInterval; //45 sec
	
	public bool IsAdsDisplayAllowed(eEXTERNAL_REQ_TYPE eExtRequestType)
	{
		if(eExtRequestType == eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads)
		{
			if((Time.realtimeSinceStartup - mfPrevAdsShownTime) >= _fAdsDisplayInterval)
			{
				_fAdsDisplayInterval = 45;
				mfPrevAdsShownTime = Time.realtimeSinceStartup;
				return true;
			}
			else
			{
				return false;
			}
		}
		
		return true;
	}
}
