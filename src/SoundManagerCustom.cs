/*
 * Plays a clip chosen by SoundClip value, used as an index into _Clips, through the AudioSource on
 * the same object. Instance keeps the first awoken manager until it is destroyed.
 */
using UnityEngine;

public class SoundManagerCustom : MonoBehaviour
{
	// One clip per SoundClip, in the enum's order.
	public AudioClip[] _Clips;

	private static SoundManagerCustom mScrSoundManagerInstance = null;

	void Awake ()
	{
		Instance = this;
	}

	public static SoundManagerCustom Instance
	{
		get { return mScrSoundManagerInstance; }
		set
		{
			if (mScrSoundManagerInstance == null)
				mScrSoundManagerInstance = value;
		}
	}

	public void PlayOneShot (SoundClip pClip)
	{
		audio.PlayOneShot (_Clips[(int)pClip]);
	}
}
