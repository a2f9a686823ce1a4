using UnityEngine;

public class Billboard : MonoBehaviour
{
	public Camera targetCamera;
	
	//comprises vector that points from camera to the object
	//should be updated when the camera moves or if the plane moves
	Vector3 lookAtPos;
	// Use this for initialization
	void Start ()
	{
		if (targetCamera == null)
		{
			targetCamera = Camera.main;
		}
		
		if ( targetCamera != null )
		{
			UpdateLookAtVector();
			transform.LookAt(lookAtPos);
		}
	}

	void LateUpdate ()
	{
		// Only re-aims while the camera transform is flagged as changed; movement of this object
		// alone does not trigger it.
		if ( targetCamera != null && targetCamera.transform.hasChanged )
		{
			UpdateLookAtVector();
			transform.LookAt(lookAtPos);
		}
	}
	
	private void UpdateLookAtVector()
	{
		//use this function to create a LookAt Position
		//Calculate all the look at locations for this instance of the class
		if ( targetCamera == null )
			return;
			
		if ( transform.parent != null )
		{
			// Mirrors the camera through the parent, e.g. parent at 0 and camera at -5 gives 5, so
			// the sprite faces away from the camera.
			lookAtPos = transform.parent.position + (transform.parent.position - targetCamera.transform.position);
		}
		else
		{	
			lookAtPos = targetCamera.transform.position;
		}
	}
}
