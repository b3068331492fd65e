/// <summary>
/// Values that the scripts pass to pick a helicopter action, an ad request, a sound clip and a
/// tween's easing; SoundClip values also index SoundManagerCustom's clips.
/// </summary>
public enum ChopperAction { Drop, PickUp, FlyAway }

public enum eEXTERNAL_REQ_TYPE { Show_FullScreen_Ads }

public enum SoundClip { ChooperRope }

public enum EaseEffect { linear, spring, easeInExpo, easeOutExpo }
