// Stand-in for NGUI: the UI event camera; the host sends the clicks, and may set what the last event hit.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static Camera currentCamera;

	void OnEnable()
	{
		if (currentCamera == null)
			currentCamera = GetComponent<Camera>();
	}
}
