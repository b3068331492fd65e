/*
 * Both lifecycle methods are empty, so this component does nothing at run time.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
	void Start()
	{
		
	}
	void Update()
	{
		
	}
}
