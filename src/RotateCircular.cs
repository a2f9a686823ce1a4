using UnityEngine;

public class RotateCircular : MonoBehaviour {
	public Vector3 scale;
	public float degPerSec;
	public bool local;

	// Update is called once per frame
	void Update () {
		// deltaTime makes degPerSec a per-second rate, whatever the frame rate.
		transform.Rotate(scale * degPerSec *  Time.deltaTime, local ? Space.Self : Space.World	);
	}
}
