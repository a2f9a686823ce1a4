// Stand-in for NGUI: a checkbox; a change of value raises onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool _value;

	public bool value
	{
		get { return _value; }
		set
		{
			if (value == _value)
				return;
			_value = value;
			EventDelegate.Execute(onChange);
		}
	}

	// A click flips it.
	void OnClick()
	{
		if (enabled)
			value = !value;
	}
}
