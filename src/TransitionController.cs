using UnityEngine;

/// <summary>
/// The screen that covers a scene change. ShowTransition starts a new load (LoadingPercent back to 0);
/// the transition fades out by itself once PersistentGameObject.LoadingPercent reaches 1 and no level
/// is loading: the map's GameController raises it when the match is set up, LevelLoader when any
/// other scene has loaded.
/// </summary>
public class TransitionController : MonoBehaviour
{
	public enum TransitionType
	{
		LoadingTexture,
		Black
	}

	private const float kHideSeconds = 0.5f;

	private static TransitionController _instance;

	public static TransitionController Instance
	{
		get
		{
			if (_instance == null)
				_instance = PersistentGameObject.Instance.gameObject.AddMissingComponent<TransitionController>();
			return _instance;
		}
	}

	private bool _visible;
	private float _alpha;
	private float _targetAlpha;
	private float _fadeSpeed;

	public bool Visible
	{
		get { return _visible; }
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	public void ShowTransition(TransitionType type, float seconds)
	{
		_visible = true;
		PersistentGameObject.Instance.LoadingPercent = 0f;
		FadeTo(1f, seconds);
	}

	public void HideTransition(float seconds)
	{
		FadeTo(0f, seconds);
	}

	private void FadeTo(float alpha, float seconds)
	{
		_targetAlpha = alpha;
		if (seconds <= 0f)
		{
			_alpha = alpha;
			_fadeSpeed = 0f;
		}
		else
		{
			_fadeSpeed = 1f / seconds;
		}

		if (_targetAlpha <= 0f && _alpha <= 0f)
			_visible = false;
	}

	private void Update()
	{
		if (!_visible)
			return;

		if (_targetAlpha > 0f && !Application.isLoadingLevel && PersistentGameObject.Instance.LoadingPercent >= 1f)
			HideTransition(kHideSeconds);

		_alpha = Mathf.MoveTowards(_alpha, _targetAlpha, _fadeSpeed * Time.unscaledDeltaTime);

		if (_targetAlpha <= 0f && _alpha <= 0f)
			_visible = false;
	}
}
