// Stand-in for NGUI: the base of the tweens; it runs on the engine's time in Update, then disables itself and raises onFinished.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[SerializeField] float _factor;
	[SerializeField] bool _forward = true;

	public float tweenFactor { get { return _factor; } set { _factor = Mathf.Clamp01(value); } }
	public AnimationOrTween.Direction direction { get { return _forward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; } }

	protected abstract void OnUpdate(float factor, bool isFinished);

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float step = duration > 0f ? delta / duration : 1f;
		_factor = Mathf.Clamp01(_factor + (_forward ? step : -step));
		bool finished = _forward ? _factor >= 1f : _factor <= 0f;
		Sample(_factor, finished);
		if (finished)
			Finish();
	}

	void Finish()
	{
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

	public void Play(bool forward)
	{
		_forward = forward;
		enabled = true;
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		_factor = _forward ? 0f : 1f;
		Sample(_factor, false);
	}

	// Stand-in only: runs the callback when the tween ends, as a scene wires onFinished.
	public void AddOnFinished(EventDelegate.Callback callback) { onFinished.Add(new EventDelegate(callback)); }

	// Gets or adds the tween on the object and plays it forward from the start; a duration of 0 ends it at once (see Started).
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		tween.duration = duration;
		tween._forward = true;
		tween._factor = 0f;
		tween.enabled = true;
		return tween;
	}

	protected void Started()
	{
		if (duration > 0f)
			return;
		_factor = 1f;
		Sample(1f, true);
		Finish();
	}
}
