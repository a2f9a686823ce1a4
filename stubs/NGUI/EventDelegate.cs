// Stand-in for NGUI: a callback wired to a component event (a delegate, or a target's method by name).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback _callback;
	[SerializeField] MonoBehaviour _target;
	[SerializeField] string _methodName;

	public EventDelegate() { }
	// Stand-in only: a callback to run (see UITweener.AddOnFinished).
	public EventDelegate(Callback call) { _callback = call; }
	// Stand-in only: calls the target's method of that name, as a scene wires it in the editor.
	public EventDelegate(MonoBehaviour target, string methodName) { _target = target; _methodName = methodName; }

	public bool Execute()
	{
		if (_callback != null)
		{
			_callback();
			return true;
		}
		if (_target == null || string.IsNullOrEmpty(_methodName))
			return false;
		MethodInfo method = _target.GetType().GetMethod(_methodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (method == null)
		{
			Debug.LogError("EventDelegate: " + _target.GetType().Name + " has no method " + _methodName + "()");
			return false;
		}
		method.Invoke(_target, null);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		// A copy, so that a callback may change the list.
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}
