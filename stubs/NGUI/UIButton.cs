// Stand-in for NGUI: a clickable button; isEnabled also switches its collider, which takes the clicks.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] bool _isEnabled = true;

	// Stand-in only: the getter, whether the button takes clicks (the scripts only set it).
	public bool isEnabled
	{
		get { return _isEnabled && enabled; }
		set
		{
			_isEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null)
				col.enabled = value;
		}
	}
}
