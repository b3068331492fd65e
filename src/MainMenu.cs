using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public GameObject[] _Buttons;

	private static MainMenu mScrMainMenuInstance = null;

	void Awake ()
	{
		Instance = this;
	}

	public static MainMenu Instance
	{
		get { return mScrMainMenuInstance; }
		set
		{
			if (mScrMainMenuInstance == null)
				mScrMainMenuInstance = value;
		}
	}

	/// <summary>
	/// A button whose collider is off no longer answers a tap.
	/// </summary>
	public void DisableAllButtons ()
	{
		SetButtons (false);
	}

	public void EnableAllButtons ()
	{
		SetButtons (true);
	}

	void SetButtons (bool pEnabled)
	{
		for (int i = 0; i < _Buttons.Length; i++)
			_Buttons[i].GetComponent<Collider> ().enabled = pEnabled;
	}
}
