using System.Collections;
using UnityEngine;

/// <summary>
/// Every scene change goes through here: the transition is shown, then Application.LoadLevel.
/// A map scene ends its transition itself (GameController sets LoadingPercent to 1 once the match is
/// set up); for the other scenes the loader does it once the level has loaded.
/// </summary>
public class LevelLoader : MonoBehaviour
{
	public const string kSceneMainMenu = "MainMenu";
	public const string kSceneCampaign = "MapRoom";
	public const string kSceneCutscene = "Cutscene";
	public const string kSceneHelpGuide = "HelpGuide";

	private const float kFadeSeconds = 0.5f;

	private static LevelLoader _instance;

	public static LevelLoader Instance
	{
		get
		{
			if (_instance == null)
				_instance = PersistentGameObject.Instance.gameObject.AddMissingComponent<LevelLoader>();
			return _instance;
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	public void LoadMap(string sceneName)
	{
		LoadScene(sceneName, TransitionController.TransitionType.LoadingTexture, true);
	}

	public void LoadCampaign()
	{
		LoadScene(kSceneCampaign, TransitionController.TransitionType.LoadingTexture, false);
	}

	public void LoadCampaignAfterTutorial()
	{
		LoadScene(kSceneCampaign, TransitionController.TransitionType.Black, false);
	}

	public void LoadMainMenu()
	{
		LoadScene(kSceneMainMenu, TransitionController.TransitionType.LoadingTexture, false);
	}

	public void LoadCutscene()
	{
		LoadScene(kSceneCutscene, TransitionController.TransitionType.Black, false);
	}

	/// <summary>
	/// The help guide opens over the current scene, which keeps running under it.
	/// </summary>
	public void LoadHelpGuide()
	{
		Application.LoadLevelAdditive(kSceneHelpGuide);
	}

	private void LoadScene(string sceneName, TransitionController.TransitionType transitionType, bool isMissionMap)
	{
		TransitionController.Instance.ShowTransition(transitionType, kFadeSeconds);
		Application.LoadLevel(sceneName);

		if (!isMissionMap)
			StartCoroutine(CoroutineFinishLoading());
	}

	private IEnumerator CoroutineFinishLoading()
	{
		yield return null;
		while (Application.isLoadingLevel)
		{
			yield return null;
		}

		PersistentGameObject.Instance.LoadingPercent = 1f;
	}
}
