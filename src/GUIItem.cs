using UnityEngine;

/// <summary>
/// A scroll menu item: a tap hands it to the ScrollAndPaging on its parent.
/// </summary>
public class GUIItem : MonoBehaviour
{
	void OnMouseUpAsButton ()
	{
		transform.parent.GetComponent<ScrollAndPaging> ().OnSelectedEvent (this);
	}
}
