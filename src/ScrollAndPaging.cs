using UnityEngine;

/// <summary>
/// A scroll menu; its GUIItem children report to it when tapped.
/// </summary>
public abstract class ScrollAndPaging : MonoBehaviour
{
	public abstract void OnSelectedEvent (GUIItem item);
}
