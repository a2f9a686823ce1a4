/*
 * Helpers for null-checked component lookup and for tweens. The coroutines start a tween and end
 * once it is disabled or destroyed, so callers can yield on them.
 */
using System.Collections;
using UnityEngine;

public static class FENVIBEXTools
{
	public static T GetSafeComponent<T>(GameObject obj) where T : Component
	{
		// Unity's == also counts a destroyed object as null, so one gives null here too.
		if (obj == null)
			return null;

		return obj.GetComponent<T>();
	}

	public static T GetSafeComponent<T>(Component component) where T : Component
	{
		if (component == null)
			return null;

		return component.GetComponent<T>();
	}

	/// <summary>
	/// Plays the alpha tween forward from one value to another.
	/// </summary>
	public static void StartTween(TweenAlpha tween, float from, float to)
	{
		tween.from = from;
		tween.to = to;
		// Resetting the factor and sampling at 0 shows the from value at once, so a tween that is
		// midway or finished restarts cleanly.
		tween.tweenFactor = 0f;
		tween.Sample(0f, false);
		tween.PlayForward();
	}

	public static IEnumerator CoroutinePlayForward(UITweener tween)
	{
		tween.PlayForward();
		while (tween != null && tween.enabled)
		{
			yield return null;
		}
	}

	public static IEnumerator CoroutinePlayReverse(UITweener tween)
	{
		tween.PlayReverse();
		while (tween != null && tween.enabled)
		{
			yield return null;
		}
	}

	public static void ResetPlayForward(UITweener tween)
	{
		tween.tweenFactor = 0f;
		tween.Sample(0f, false);
		tween.PlayForward();
	}

	public static void ResetPlayReverse(UITweener tween)
	{
		tween.tweenFactor = 1f;
		tween.Sample(1f, false);
		tween.PlayReverse();
	}
}
