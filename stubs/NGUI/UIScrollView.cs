// Stand-in for NGUI: a scrolled area; nothing drags it here, so it only goes back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 _startPosition;
	bool _started;

	void Awake() { Remember(); }

	void Remember()
	{
		if (_started)
			return;
		_started = true;
		_startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		Remember();
		transform.localPosition = _startPosition;
	}

	// The content never moves past its bounds, so there is nothing to restrict.
	public bool RestrictWithinBounds(bool instant) { return false; }
}
