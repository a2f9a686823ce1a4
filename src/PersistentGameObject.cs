using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The object kept across scene loads: it holds the state one scene hands to the next (the mission to
/// play, a lobby's custom mission, the campaign data component) and hosts coroutines that must outlive
/// a scene.
/// </summary>
public class PersistentGameObject : MonoBehaviour
{
	private const string kObjectName = "PersistentGameObject";

	private static PersistentGameObject _instance;

	public static PersistentGameObject Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject persistentObject = new GameObject(kObjectName);
				DontDestroyOnLoad(persistentObject);
				_instance = persistentObject.AddComponent<PersistentGameObject>();
			}
			return _instance;
		}
	}

	public Mission.TypeID ActiveMission { get; set; }

	public XElement CustomMissionXML { get; set; }

	public int SeedValue { get; set; }

	public float LoadingPercent { get; set; }

	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	public bool HasComponent<T>() where T : Component
	{
		return GetComponent<T>() != null;
	}

	/// <summary>
	/// Puts the tween at the end of the way it is playing and stops it.
	/// </summary>
	public static void EnsureTweenCompletion(UITweener tween)
	{
		if (tween == null)
			return;

		float endFactor = (tween.direction == AnimationOrTween.Direction.Forward) ? 1f : 0f;
		tween.tweenFactor = endFactor;
		tween.Sample(endFactor, true);
		tween.enabled = false;
	}
}
