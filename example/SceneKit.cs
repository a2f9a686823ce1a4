// The host's part: small helpers for building scenes in code, as a scene file would lay them out.
using System;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	public static UILabel Label(GameObject parent, string name, bool active = true)
	{
		return Child(parent, name, active).AddComponent<UILabel>();
	}

	/// <summary>A scene's tweens are saved disabled; an enabled one would play at once.</summary>
	public static T Tween<T>(GameObject go) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	/// <summary>Sets a private serialized field, declared on the target's type or one of its bases.</summary>
	public static void SetPrivate(object target, string field, object value)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (info != null)
			{
				info.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}
}
