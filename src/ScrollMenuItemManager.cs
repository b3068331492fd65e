/*
 * Handles ScrollAndPaging item selection by opening one fixed web page, whichever item was chosen.
 */
using UnityEngine;

public class ScrollMenuItemManager : ScrollAndPaging {

	public ScrollMenuItemManager()
	{
	}
	void Start () {
	
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		Application.OpenURL("http://www.google.com");
	}
}
