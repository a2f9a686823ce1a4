using UnityEngine;

public class UIVersion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		UILabel label = GetComponent<UILabel>();
		// Without a UILabel on this object, nothing is shown.
		if (label != null) {
			label.text = Version.AppVersion;
		}
	}

}
