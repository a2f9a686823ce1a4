using UnityEngine;

public class PoorManSkybox : MonoBehaviour {

	private Vector3 _offsetPos;
	private Quaternion _globalRotation;

	private Transform _camTransform;


	// Use this for initialization
	private void Start () {
		_camTransform = CameraController.Instance.MainCamera.transform;
		// The offset is taken once here, so the backdrop keeps this placement relative to the
		// camera wherever it moves.
		_offsetPos = transform.position - CameraController.Instance.MainCamera.transform.position;

		_globalRotation = transform.rotation;

		CameraController.Instance.Moved += OnCameraMoved;
	}
	private void OnCameraMoved(){
		// reset our position to be properly offset
		transform.position = _camTransform.position + _offsetPos;
		// maintain original rotation
		transform.rotation = _globalRotation;
	}
}
