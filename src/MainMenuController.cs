using UnityEngine;

/// <summary>
/// The main menu scene's screens: the title menu, the mission pickers (Daqan and Uthuk), the options
/// and the store. The scene opens on the screen that StartingMenu names (set by GameController when a
/// match returns here); Multiplayer opens the title menu, as this version has no lobby.
/// </summary>
public class MainMenuController : MonoBehaviour
{
	public enum TitleScreenMenu
	{
		Intro,
		ReplayMission,
		UthukMission,
		Multiplayer
	}

	public static TitleScreenMenu StartingMenu = TitleScreenMenu.Intro;

	public GameObject PanelTitle;
	public MenuPickMission PickMission;
	public MenuOptions Options;
	public MenuStore Store;

	private void Start()
	{
		switch (StartingMenu)
		{
			case TitleScreenMenu.ReplayMission:
				ShowReplayMissions();
				break;
			case TitleScreenMenu.UthukMission:
				ShowUthukMissions();
				break;
			default:
				ShowTitle();
				break;
		}
	}

	public void ShowTitle()
	{
		ShowOnly(PanelTitle);
	}

	public void ShowReplayMissions()
	{
		ShowPicker(MenuPickMission.PickMissionGroup.DaqanCampaign);
	}

	public void ShowUthukMissions()
	{
		ShowPicker(MenuPickMission.PickMissionGroup.UthukCampaign);
	}

	public void ShowOptions()
	{
		ShowOnly(Options != null ? Options.gameObject : null);
	}

	public void ShowStore()
	{
		ShowOnly(Store != null ? Store.gameObject : null);
	}

	private void ShowPicker(MenuPickMission.PickMissionGroup group)
	{
		if (PickMission == null)
			return;

		// The picker reads its group in OnEnable, so it is switched off first to list the new group.
		PickMission.gameObject.SetActive(false);
		PickMission.Initialize(group);
		ShowOnly(PickMission.gameObject);
	}

	private void ShowOnly(GameObject screen)
	{
		GameObject[] screens =
		{
			PanelTitle,
			PickMission != null ? PickMission.gameObject : null,
			Options != null ? Options.gameObject : null,
			Store != null ? Store.gameObject : null
		};

		foreach (GameObject other in screens)
		{
			if (other != null && other != screen)
				other.SetActive(false);
		}

		if (screen != null)
			screen.SetActive(true);
	}
}
