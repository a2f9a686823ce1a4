using UnityEngine;

/// <summary>
/// The help guide, opened over the current scene (LevelLoader.LoadHelpGuide); Escape or Close closes it.
/// </summary>
public class HelpController : MonoBehaviour
{
	private static HelpController _instance;

	public static bool IsVisible
	{
		get { return _instance != null && _instance.gameObject.activeInHierarchy; }
	}

	private void Awake()
	{
		_instance = this;
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Close();
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
