// Stand-in for NGUI: a slider with a value from 0 to 1; a change raises onChange.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float _value = 1f;

	public float value
	{
		get { return _value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == _value)
				return;
			_value = v;
			EventDelegate.Execute(onChange);
		}
	}
}
