/*
 * Tests the main menu through TestGame steps: the mission picker and its locks, the audio and
 * video options, and key rebinding. Most tests open a page with a named step, act on its controls
 * and check the labels or the Screen values. Saved settings are checked by a second
 * StartMainMenu(freshData: false), which restarts the host without fresh data and reloads the
 * menu, so only what the menu stored survives.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class MainMenuTests
{
	/// <summary>
	/// Fresh data goes through TestGame's Start; otherwise only the host restarts, so the values
	/// saved earlier are read back. Five frames let the menu scene set itself up.
	/// </summary>
	private static void StartMainMenu(bool freshData = true)
	{
		if (freshData)
			Start();
		else
			Host.Start();
		Application.LoadLevel(LevelLoader.kSceneMainMenu);
		FrameDriver.Run(5);
	}

	private static string KeyLabel(string button)
	{
		// Reads the key name shown on a rebinding button, for example "W" for the pan-up default.
		return Named(button).GetComponent<MenuInputControlsButton>().LabelKey.text;
	}

	/// <summary>
	/// The key bindings sit on the camera controls page inside Options.
	/// </summary>
	private static void ShowKeyBindings()
	{
		Step("MainMenuController.ShowOptions");
		Step("MenuOptions.OnCameraControlsClicked");
	}

	[Fact]
	public void PickerListsCampaignMissionsAndStartsTheSelectedOne()
	{
		StartMainMenu();
		Step("MainMenuController.ShowReplayMissions");
		// Only list items in active objects count.
		MenuPickMissionListItem[] items = Object.FindObjectsOfType<MenuPickMissionListItem>().Where(item => item.gameObject.activeInHierarchy).ToArray();
		Assert.Equal(Mission.GetAllCampaignMissions().Count, items.Length);
		// The picker opens with the first campaign mission selected.
		Assert.Equal(Mission.GetMissionDescription(Mission.TypeID.Campaign1), Named("LblDescription").GetComponent<UILabel>().text);
		Assert.Equal(Mission.GetMissionGoal(Mission.TypeID.Campaign1), Named("LblGoal").GetComponent<UILabel>().text);

		Step("MenuPickMission.StartSelectedMission");
		Assert.Equal(Mission.TypeID.Campaign1, PersistentGameObject.Instance.ActiveMission);
		Assert.Equal(new Mission(Mission.TypeID.Campaign1).MapScene, Application.loadedLevelName);
	}

	[Fact]
	public void LockedMissionIgnoresClicksUntilARewardUnlocksIt()
	{
		StartMainMenu();
		Step("MainMenuController.ShowReplayMissions");
		MenuPickMissionListItem locked = Object.FindObjectsOfType<MenuPickMissionListItem>().First(item => item.Model == Mission.TypeID.Campaign2A);
		// The click on the locked Campaign2A item is ignored, and the description still shows
		// Campaign1.
		locked.SendMessage("OnClick");
		Assert.Equal(Mission.GetMissionDescription(Mission.TypeID.Campaign1), Named("LblDescription").GetComponent<UILabel>().text);

		GameUnlocks.UnlockMission(Mission.TypeID.Campaign2A);
		// After the unlock the list is shown again before the same item accepts a click.
		Step("MainMenuController.ShowReplayMissions");
		locked.SendMessage("OnClick");
		Assert.Equal(Mission.GetMissionDescription(Mission.TypeID.Campaign2A), Named("LblDescription").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ExpansionMissionsStayLockedWithoutTheExpansion()
	{
		StartMainMenu();
		Assert.DoesNotContain(Mission.TypeID.HoldTheLine, GameUnlocks.GetUnlockedMissions(Mission.IsExpansion1CampaignMission));
		// Setting UnlockedDLC1 puts the first expansion mission among the unlocked missions.
		IAPController.UnlockedDLC1 = true;
		Assert.Contains(Mission.GetAllExpansion1Missions()[0], GameUnlocks.GetUnlockedMissions(Mission.IsExpansion1CampaignMission));
	}

	[Fact]
	public void VolumesAreSavedWhenOptionsCloseAndReadBack()
	{
		StartMainMenu();
		Step("MainMenuController.ShowOptions");
		Find<MenuOptions>().SliderMusic.value = 0.25f;
		Find<MenuOptions>().SliderSFx.value = 0.5f;
		// Leaving Options for the title page is what saves the volumes.
		Step("MainMenuController.ShowTitle");

		StartMainMenu(freshData: false);
		Step("MainMenuController.ShowOptions");
		Assert.Equal(0.25f, Find<MenuOptions>().SliderMusic.value);
		// The saved effects volume also reaches AudioController when the menu starts again.
		Assert.Equal(0.5f, AudioController.Instance.SFxVolume);
	}

	[Fact]
	public void ResolutionDropdownListsScreenSizesAndAppliesThePick()
	{
		StartMainMenu();
		Step("MainMenuController.ShowOptions");
		Step("MenuOptions.ShowResolutionDropdown");
		MenuListItemResolution[] entries = Object.FindObjectsOfType<MenuListItemResolution>().Where(entry => entry.gameObject.activeInHierarchy).ToArray();
		Assert.Equal(Screen.resolutions.Length, entries.Length);

		// Selecting an entry applies its width to the screen, writes "width x height" to the label
		// and closes the dropdown.
		Resolution pick = entries[0].Model;
		entries[0].SendMessage("OnSelected");
		Assert.Equal(pick.width, Screen.width);
		Assert.Equal(pick.width + " x " + pick.height, Find<MenuOptions>().LabelCurResolution.text);
		Assert.False(Shows("ResolutionDropdown"));
	}

	[Fact]
	public void FullscreenToggleAppliesToTheScreen()
	{
		StartMainMenu();
		Step("MainMenuController.ShowOptions");
		bool before = Screen.fullScreen;
		Named("Fullscreen").SendMessage("OnClick");
		Assert.Equal(!before, Screen.fullScreen);
	}

	[Fact]
	public void VideoPageAppliesAndKeepsResolutionAndFullscreen()
	{
		StartMainMenu();
		Step("MainMenuController.ShowOptions");
		MenuOptionsPC video = Find<MenuOptionsPC>();
		video.ListResolutions.value = video.ListResolutions.items[0];
		// Fullscreen is toggled and then applied together with the chosen resolution.
		Step("MenuOptionsPC.ToggleFullscreen");
		Step("MenuOptionsPC.ApplyVideoSettings");
		Assert.Equal(Screen.resolutions[0].width, Screen.width);
		Assert.True(Screen.fullScreen);

		StartMainMenu(freshData: false);
		Step("MainMenuController.ShowOptions");
		// The list shows the resolution's string form again, and the fullscreen toggle's sprite is
		// ButtonConfirm while fullscreen is on.
		Assert.Equal(Screen.resolutions[0].ToString(), Find<MenuOptionsPC>().ListResolutions.value);
		Assert.Equal("ButtonConfirm", Find<MenuOptionsPC>().SpriteFullscreenToggle.spriteName);
	}

	[Fact]
	public void RebindingIsSavedAndReadBack()
	{
		StartMainMenu();
		ShowKeyBindings();
		Assert.Equal("W", KeyLabel("PanUpButton"));
		Named("PanUpButton").SendMessage("OnClick");
		// The "key:P" step presses P while the button waits for a new key.
		Step("key:P");
		Assert.Equal("P", KeyLabel("PanUpButton"));
		// SaveKeys stores the binding; on restart it comes back in InputController and on the
		// button.
		Step("MenuInputControls.SaveKeys");

		StartMainMenu(freshData: false);
		Assert.Equal(KeyCode.P, InputController.Instance.PanUpKey);
		ShowKeyBindings();
		Assert.Equal("P", KeyLabel("PanUpButton"));
	}

	[Fact]
	public void TakenKeyMovesToTheNewButtonAndResetRestoresDefaults()
	{
		StartMainMenu();
		ShowKeyBindings();
		Named("PanUpButton").SendMessage("OnClick");
		Step("key:A");
		Assert.Equal("A", KeyLabel("PanUpButton"));
		// A was Pan Left's key, so giving it to Pan Up leaves Pan Left with "None"; ResetKeys
		// restores W and A.
		Assert.Equal("None", KeyLabel("PanLeftButton"));

		Step("MenuInputControls.ResetKeys");
		Assert.Equal("W", KeyLabel("PanUpButton"));
		Assert.Equal("A", KeyLabel("PanLeftButton"));
	}
}
