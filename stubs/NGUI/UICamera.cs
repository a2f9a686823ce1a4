// Stand-in for NGUI: the UI event camera; the host sends the clicks, and nothing sets lastHit, so its point stays at the origin.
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
