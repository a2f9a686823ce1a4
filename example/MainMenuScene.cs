// The host's part: the main menu scene: the title, the mission picker, the options with the
// resolution dropdown and the key bindings, and the store with its expansion dialog.
using UnityEngine;
using static SceneKit;

/// <summary>
/// Build lays out the main menu under an inactive UI Root, wiring private fields with SetPrivate,
/// slider and toggle callbacks through NGUI EventDelegates, and the key-binding buttons by
/// reflection, then activates the root so every script wakes with its references in place.
/// </summary>
public static class MainMenuScene
{
	/// <summary>
	/// These names must equal public fields of MenuInputControls, since each is looked up by name;
	/// GetField returns null for a name that doesn't match, and the SetValue after it then throws
	/// NullReferenceException.
	/// </summary>
	private static readonly string[] kBindingButtons =
	{
		"ZoomInButton", "ZoomOutButton", "PanUpButton", "PanDownButton",
		"PanLeftButton", "PanRightButton", "RotateLeftButton", "RotateRightButton"
	};

	public static void Build()
	{
		// The input controller gets its own active object outside the UI root, so it wakes at
		// once.
		new GameObject("InputController").AddComponent<InputController>();

		// Prefab templates live under an inactive root, so only their clones run.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		// The mission list item template holds the picker's item component and its label; the
		// picker receives this object as PrefabMissionPicker.
		GameObject missionItem = Child(prefabs, "MissionListItem");
		missionItem.AddComponent<MenuPickMissionListItem>().LblName = Label(missionItem, "LblName");
		GameObject resolutionEntry = Child(prefabs, "ResolutionEntry");
		MenuListItemResolution entry = resolutionEntry.AddComponent<MenuListItemResolution>();
		// The resolution entry's label and highlight are private fields, set by name through
		// SetPrivate, which throws MissingFieldException if either is renamed.
		SetPrivate(entry, "Label", Label(resolutionEntry, "Label"));
		SetPrivate(entry, "SpriteHighlight", Child(resolutionEntry, "Highlight").AddComponent<UISprite>());

		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		MainMenuController menu = root.AddComponent<MainMenuController>();
		// Only the title panel is active from the start; the picker, options and store panels are
		// created hidden.
		menu.PanelTitle = Child(root, "PanelTitle");
		menu.PanelTitle.AddComponent<UIPanel>();
		menu.PickMission = BuildPicker(root, missionItem);
		menu.Options = BuildOptions(root, resolutionEntry);
		menu.Store = BuildStore(root);
		root.SetActive(true);
	}

	private static MenuPickMission BuildPicker(GameObject root, GameObject prefab)
	{
		GameObject go = Child(root, "PanelPickMission", false);
		go.AddComponent<UIPanel>();
		MenuPickMission picker = go.AddComponent<MenuPickMission>();
		picker.ScrollMissions = Child(go, "ScrollMissions").AddComponent<UIScrollView>();
		picker.LayoutMissions = Child(picker.ScrollMissions.gameObject, "Grid").AddComponent<UIGrid>();
		picker.SpriteSelection = Child(go, "SpriteSelection").AddComponent<UISprite>();
		picker.PrefabMissionPicker = prefab;
		picker.LblMenuTitle = Label(go, "LblMenuTitle");
		picker.ParentSelection = Child(go, "Selection");
		picker.TextureMission = picker.ParentSelection.AddComponent<UITexture>();
		GameObject text = Child(picker.ParentSelection, "Text");
		picker.LayoutText = text.AddComponent<UITable>();
		picker.LblDescription = Label(text, "LblDescription");
		picker.LblGoal = Label(text, "LblGoal");
		GameObject rewards = Child(picker.ParentSelection, "Rewards");
		// The rewards area is wired through private fields: its transform, a description label,
		// and an array with exactly one reward view.
		SetPrivate(picker, "RewardsParent", rewards.transform);
		SetPrivate(picker, "LblRewardDescription", Label(rewards, "LblRewardDescription"));
		GameObject reward = Child(rewards, "Reward");
		UIMissionReward rewardView = reward.AddComponent<UIMissionReward>();
		rewardView.TextureReward = reward.AddComponent<UITexture>();
		rewardView.LblDescription = Label(reward, "LblDescription");
		SetPrivate(picker, "RewardUIElements", new UIMissionReward[] { rewardView });
		return picker;
	}

	private static MenuOptions BuildOptions(GameObject root, GameObject prefab)
	{
		GameObject go = Child(root, "PanelOptions", false);
		MenuOptions options = go.AddComponent<MenuOptions>();

		UIPanel audioVideo = Child(go, "PanelAudioVideo").AddComponent<UIPanel>();
		SetPrivate(options, "PanelAudioVideo", audioVideo);
		options.SliderMusic = Child(audioVideo.gameObject, "SliderMusic").AddComponent<UISlider>();
		// The slider reaches MenuOptions through an EventDelegate that names the method as a
		// string, so the name must match a method on that component.
		options.SliderMusic.onChange.Add(new EventDelegate(options, "OnMusicVolumeChanged"));
		options.SliderSFx = Child(audioVideo.gameObject, "SliderSFx").AddComponent<UISlider>();
		options.SliderSFx.onChange.Add(new EventDelegate(options, "OnSFxVolumeChanged"));
		GameObject fullscreen = Child(audioVideo.gameObject, "Fullscreen");
		MenuOptionsFullscreen fullscreenOption = fullscreen.AddComponent<MenuOptionsFullscreen>();
		UIToggle toggle = fullscreen.AddComponent<UIToggle>();
		// The toggle and its handler share the Fullscreen object; the handler also receives the
		// toggle through SetPrivate.
		toggle.onChange.Add(new EventDelegate(fullscreenOption, "OnFullscreenValueChanged"));
		SetPrivate(fullscreenOption, "ToggleFullscreen", toggle);
		SetPrivate(options, "OptionFullscreen", fullscreenOption);
		options.LabelCurResolution = Label(audioVideo.gameObject, "LblCurResolution");

		GameObject dropdownObject = Child(audioVideo.gameObject, "ResolutionDropdown");
		MenuDropdownResolution dropdown = dropdownObject.AddComponent<MenuDropdownResolution>();
		// The dropdown gets the hidden resolution entry template as its prefab, plus references to
		// its scroll view and grid objects.
		SetPrivate(dropdown, "PrefabResolutionEntry", prefab);
		GameObject scroll = Child(dropdownObject, "ScrollView");
		scroll.AddComponent<UIScrollView>();
		GameObject grid = Child(scroll, "Grid");
		grid.AddComponent<UIGrid>();
		SetPrivate(dropdown, "ParentScrollView", scroll);
		SetPrivate(dropdown, "ParentGrid", grid);
		// The dropdown's current-item label is the same label object as
		// options.LabelCurResolution.
		SetPrivate(dropdown, "LabelCurrentItem", options.LabelCurResolution);
		SetPrivate(options, "ResolutionDropdown", dropdown);

		GameObject videoPC = Child(go, "PanelVideoPC");
		MenuOptionsPC optionsPC = videoPC.AddComponent<MenuOptionsPC>();
		optionsPC.ListResolutions = Child(videoPC, "ListResolutions").AddComponent<UIPopupList>();
		optionsPC.SpriteFullscreenToggle = Child(videoPC, "SpriteFullscreenToggle").AddComponent<UISprite>();

		UIPanel cameraControls = Child(go, "PanelCameraControls").AddComponent<UIPanel>();
		SetPrivate(options, "PanelCameraControls", cameraControls);
		GameObject controlsObject = Child(cameraControls.gameObject, "InputControls");
		MenuInputControls controls = controlsObject.AddComponent<MenuInputControls>();
		options.InputMenu = controls;
		controls.SaveButton = Child(controlsObject, "ButtonSave").AddComponent<UIButton>();
		controls.SaveButton.gameObject.AddComponent<BoxCollider>();
		// The save button starts disabled, and every binding button below receives this same
		// reference.
		controls.SaveButton.isEnabled = false;
		foreach (string name in kBindingButtons)
		{
			GameObject buttonObject = Child(controlsObject, name);
			buttonObject.AddComponent<UIButton>();
			MenuInputControlsButton button = buttonObject.AddComponent<MenuInputControlsButton>();
			button.LabelKey = Label(buttonObject, "LblKey");
			button.SaveButton = controls.SaveButton;
			// Assigns the binding button to the MenuInputControls field of the same name.
			typeof(MenuInputControls).GetField(name).SetValue(controls, button);
		}
		return options;
	}

	private static MenuStore BuildStore(GameObject root)
	{
		GameObject go = Child(root, "PanelStore", false);
		go.AddComponent<UIPanel>();
		MenuStore store = go.AddComponent<MenuStore>();
		// The store holds exactly one item, whose texture sits on the item object itself.
		GameObject item = Child(go, "StoreItemLocust");
		MenuStoreItem storeItem = item.AddComponent<MenuStoreItem>();
		storeItem.TexSmallButton = item.AddComponent<UITexture>();
		store.StoreItems = new MenuStoreItem[] { storeItem };

		// The expansion dialog starts hidden with its own panel; the bought label, waiting
		// indicator and Steam text inside it start hidden too.
		GameObject dialogObject = Child(go, "DialogExpansion", false);
		dialogObject.AddComponent<UIPanel>();
		MenuDialogExpansion dialog = dialogObject.AddComponent<MenuDialogExpansion>();
		dialog.TextureMain = dialogObject.AddComponent<UITexture>();
		dialog.TweenScale = Tween<TweenScale>(dialogObject);
		GameObject buy = Child(dialogObject, "ButtonBuyExpansion");
		dialog.ButtonBuyExpansion = buy.AddComponent<GameUIColorButton>();
		dialog.ButtonBuyExpansion.LblButton = Label(buy, "LblButton");
		dialog.LabelBoughtExpansion = Label(dialogObject, "LblBoughtExpansion", false);
		dialog.WaitingIndicator = Child(dialogObject, "WaitingIndicator", false).AddComponent<Animator>();
		dialog.SteamText = Label(dialogObject, "LblSteamText", false);
		store.DialogExpansion = dialog;
		return store;
	}
}
