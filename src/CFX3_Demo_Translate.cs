using UnityEngine;

//Simple translation script to position and move the demo particles

public class CFX3_Demo_Translate : MonoBehaviour {

	public float speed = 30.0f;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;

	private Vector3 dir;

	// Use this for initialization
	void Start () {
		// Each axis gets a random angle from 0 to 360, then is scaled by rotation. With the
		// default (0,0,1), for example, (120,40,250) becomes (0,0,250).
		dir = new Vector3 (Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f));
		dir.Scale (rotation);
		transform.localEulerAngles = dir;
	}
	
	// Update is called once per frame
	void Update () {
		// The object moves along axis in local space, so its path follows the random rotation, at
		// speed units per second.
		transform.Translate (axis * speed * Time.deltaTime,Space.Self);
	}
}
