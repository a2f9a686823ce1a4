// The host's part: the map scene's HUD (GameUIManager and its widgets), built in code.
using static SceneKit;
using UnityEngine;

/// <summary>
/// Each builder creates its objects with SceneKit's Child and Label under the given parent, adds
/// the widget component and fills its fields directly, or through SetPrivate where a field is
/// private; MapScene.Build calls Build while the GameController object is still inactive.
/// </summary>
public static class HudScene
{
	/// <summary>Builds the HUD under a new root "GameUI" (active once wired) and returns its manager.</summary>
	public static GameUIManager Build()
	{
		// The root stays inactive while everything is wired, so no component under it gets Awake
		// or OnEnable before its fields are set; Unity runs those only once an object becomes
		// active in the hierarchy.
		GameObject root = new GameObject("GameUI");
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		GameUIManager ui = root.AddComponent<GameUIManager>();

		// Objects made with Child's active flag set to false stay hidden even after the root turns
		// on, until something activates them.
		ui.DarkeningAllUI = BuildDarkening(root);
		ui.PhaseArea = BuildPhaseArea(root);
		// One builder serves both sides, so PlayerArea and EnemyArea get identical layouts, each
		// with its own scoreboard and ten pips, told apart only by the object name.
		ui.PlayerArea = BuildPlayerArea(root, "PlayerArea");
		ui.EnemyArea = BuildPlayerArea(root, "EnemyArea");
		ui.ScoreArea = BuildScoreArea(root);
		ui.StartArea = BuildStartArea(root);
		ui.SelectionArea = Child(root, "SelectionArea", false).AddComponent<GameUISelectionArea>();
		ui.SelectionArea.LblUnitName = Label(ui.SelectionArea.gameObject, "LblUnitName");
		ui.LoreArea = Child(root, "LoreArea", false).AddComponent<GameUILoreArea>();
		ui.LoreArea.LblPlayerName = Label(ui.LoreArea.gameObject, "LblPlayerName");
		ui.NotificationArea = BuildNotificationArea(root);
		ui.TimerArea = BuildTimerArea(root);
		ui.NewPlayerDialog = BuildNewPlayerDialog(root);
		ui.PersonDialog = BuildPersonDialog(root);
		ui.GoalDialog = BuildGoalDialog(root);
		// DialogResult starts inactive; Host.Play watches its activeInHierarchy to know a match
		// has ended, so this object must stay hidden until the result is shown.
		ui.DialogResult = BuildResultDialog(root);
		ui.InGameMenu = BuildMenu(root);

		// Activating the root wakes components on every active descendant; children built inactive
		// wake later, when they are first activated.
		root.SetActive(true);
		return ui;
	}

	private static GameUIDarkeningLayer BuildDarkening(GameObject root)
	{
		// The darkening layer starts hidden; its sprite and alpha tween sit on the same object, so
		// the tween fades that sprite.
		GameObject go = Child(root, "DarkeningAllUI", false);
		GameUIDarkeningLayer layer = go.AddComponent<GameUIDarkeningLayer>();
		layer.BG = go.AddComponent<UISprite>();
		layer.tweenVisible = Tween<TweenAlpha>(go);
		return layer;
	}

	private static GameUIPhaseArea BuildPhaseArea(GameObject root)
	{
		// Unlike most areas, the phase area is active from the start and has its own panel;
		// Host.Send finds the first active GameUIPhaseArea, so this is where Play's
		// OnPhaseAdvanceTapped messages land.
		GameObject go = Child(root, "PhaseArea");
		go.AddComponent<UIPanel>();
		GameUIPhaseArea area = go.AddComponent<GameUIPhaseArea>();
		area.TweenVisible = Tween<TweenPosition>(go);

		// The four icons share the Phases parent, which has its own position tween, so the row
		// moves as one.
		area.ParentPhases = Child(go, "Phases");
		area.TweenVisiblePhases = Tween<TweenPosition>(area.ParentPhases);
		area.PhaseLore = PhaseIcon(area.ParentPhases, "Phase_Lore");
		area.PhaseCommand = PhaseIcon(area.ParentPhases, "Phase_Command");
		area.PhaseMovement = PhaseIcon(area.ParentPhases, "Phase_Move");
		area.PhaseAttack = PhaseIcon(area.ParentPhases, "Phase_Attack");

		GameObject advance = Child(go, "ButtonPhaseNext");
		area.TexturePhaseNext = advance.AddComponent<UITexture>();
		// The collider lets the advance button receive clicks, since NGUI finds touched widgets by
		// raycasting colliders.
		advance.AddComponent<BoxCollider>();
		area._textureGlowFG = Child(advance, "GlowFG", false).AddComponent<UITexture>();
		area._AdvancePhaseFX = Child(advance, "AdvanceFX", false).AddComponent<ParticleSystem>();

		GameObject skip = Child(go, "SkipWarning", false);
		area.TweenSkipWarning = Tween<TweenScale>(skip);
		area.LabelSkipWarning = Label(skip, "LblSkipWarning");
		return area;
	}

	private static GameUIPhaseIcon PhaseIcon(GameObject parent, string spriteName)
	{
		GameObject go = Child(parent, spriteName);
		GameUIPhaseIcon icon = go.AddComponent<GameUIPhaseIcon>();
		icon.PhaseIcon = go.AddComponent<UISprite>();
		// Icons start on their off sprite, named from the object: Phase_Move gets Phase_Move_Off.
		icon.PhaseIcon.spriteName = spriteName + "_Off";
		icon.PhaseStartupParticles = Child(go, "StartupFX", false).AddComponent<ParticleSystem>();
		return icon;
	}

	private static GameUIPlayerArea BuildPlayerArea(GameObject root, string name)
	{
		GameObject go = Child(root, name, false);
		GameUIPlayerArea area = go.AddComponent<GameUIPlayerArea>();
		area.TexturePlayerIcon = go.AddComponent<UITexture>();
		area.TweenVisible = Tween<TweenPosition>(go);
		area.LabelPlayerName = Label(go, "LblPlayerName");

		GameObject board = Child(go, "Scoreboard");
		GameUIScoreboard scoreboard = board.AddComponent<GameUIScoreboard>();
		scoreboard.TextureIcon = board.AddComponent<UITexture>();
		scoreboard.TextureIconAlt = Child(board, "IconAlt", false).AddComponent<UITexture>();
		GameObject pips = Child(board, "Pips", false);
		scoreboard.TweenPips = Tween<TweenPosition>(pips);
		// The array length drives the loop: ten sprites named Pip0 to Pip9 under the hidden Pips
		// object, which moves as a group with TweenPips.
		scoreboard.Pips = new UISprite[10];
		for (int i = 0; i < scoreboard.Pips.Length; i++)
		{
			scoreboard.Pips[i] = Child(pips, "Pip" + i).AddComponent<UISprite>();
		}
		area.Scoreboard = scoreboard;
		return area;
	}

	private static GameUIScoreArea BuildScoreArea(GameObject root)
	{
		GameObject go = Child(root, "ScoreArea", false);
		GameUIScoreArea area = go.AddComponent<GameUIScoreArea>();
		area.AllowInput = true;

		GameObject scores = Child(go, "Scores", false);
		area.TweenShowScore = Tween<TweenPosition>(scores);
		// OnTweenScoresDone is registered as the show-score tween's finish callback; since Tween
		// leaves the tween disabled, it fires only after something plays it to the end.
		area.TweenShowScore.AddOnFinished(area.OnTweenScoresDone);
		area.Player1 = VictoryPlayer(scores, "Player1");
		area.Player2 = VictoryPlayer(scores, "Player2");
		area.LblGoalType = Label(scores, "LblGoalType");
		area.LblGoalQty = Label(scores, "LblGoalQty");

		GameObject details = Child(go, "Details", false);
		area.TweenDetails = Tween<TweenPosition>(details);
		area.LblDetails = Label(details, "LblDetails");
		return area;
	}

	private static GameUIVictoryPlayer VictoryPlayer(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		GameUIVictoryPlayer player = go.AddComponent<GameUIVictoryPlayer>();
		player.LblPlayerName = Label(go, "LblPlayerName");
		player.LblPoints = Label(go, "LblPoints");
		player.TweenPoints = Tween<TweenScale>(player.LblPoints.gameObject);
		// The points tween starts the label at 1.3 times its size on x and y, keeping z at 1, so
		// it shrinks toward the tween's to value.
		player.TweenPoints.from = new Vector3(1.3f, 1.3f, 1f);
		GameObject shield = Child(go, "LoreShield", false);
		shield.AddComponent<UISprite>();
		player.LoreShield = shield.AddComponent<GameUILoreShieldSprite>();
		return player;
	}

	private static GameUIStartArea BuildStartArea(GameObject root)
	{
		GameObject go = Child(root, "StartArea");
		GameUIStartArea area = go.AddComponent<GameUIStartArea>();
		// The location name label starts hidden; its alpha tween sits on the label's own object.
		area.LabelLocationName = Label(go, "LblLocationName", false);
		area.TweenName = Tween<TweenAlpha>(area.LabelLocationName.gameObject);
		area.InteractionArea = Child(go, "InteractionArea", false);
		return area;
	}

	private static GameUINotificationArea BuildNotificationArea(GameObject root)
	{
		GameObject go = Child(root, "NotificationArea");
		GameUINotificationArea area = go.AddComponent<GameUINotificationArea>();

		GameObject text = Child(go, "TextNotification");
		GameUINotificationText textNote = text.AddComponent<GameUINotificationText>();
		textNote.LblNotificationText = text.AddComponent<UILabel>();
		textNote.TweenVisiblePos = Tween<TweenPosition>(text);
		// The text notification's position tween ends 40 units up on y, and the alpha and scale
		// tweens on the same object let it fade and change size as it moves.
		textNote.TweenVisiblePos.to = new Vector3(0f, 40f, 0f);
		textNote.TweenVisibleAlpha = Tween<TweenAlpha>(text);
		textNote.TweenVisibleScale = Tween<TweenScale>(text);
		area.TextNotification = textNote;

		GameObject command = Child(go, "CommandNotification");
		GameUINotificationCommand commandNote = command.AddComponent<GameUINotificationCommand>();
		// The command notification shows through a scale tween and hides through a separate alpha
		// tween, both on the same object.
		commandNote.TweenVisible = Tween<TweenScale>(command);
		commandNote.TweenHide = Tween<TweenAlpha>(command);
		GameObject view = Child(command, "CommandCard");
		commandNote.CommandView = view.AddComponent<GameUICommandCardView>();
		commandNote.CommandView.LblTitle = Label(view, "LblTitle");
		commandNote.TextureBoss = Child(command, "TexBoss", false).AddComponent<UITexture>();
		area.CommandNotification = commandNote;

		GameObject lore = Child(go, "LoreNotification");
		GameUINotificationLore loreNote = lore.AddComponent<GameUINotificationLore>();
		// The lore notification gets its own panel, with its background texture on the
		// notification object itself while the picture, phase sprite and three labels are
		// children.
		lore.AddComponent<UIPanel>();
		loreNote.TweenVisible = Tween<TweenAlpha>(lore);
		loreNote.TexBG = lore.AddComponent<UITexture>();
		loreNote.TexLorePic = Child(lore, "TexLorePic").AddComponent<UITexture>();
		loreNote.SpritePhase = Child(lore, "SpritePhase").AddComponent<UISprite>();
		loreNote.LblNotificationText = Label(lore, "LblNotificationText");
		loreNote.LblLoreTitle = Label(lore, "LblLoreTitle");
		loreNote.LblLoreDescription = Label(lore, "LblLoreDescription");
		area.LoreNotification = loreNote;
		return area;
	}

	private static GameUINetworkTimer BuildTimerArea(GameObject root)
	{
		// Awake reads the labels, so they are set before the root is activated.
		GameObject go = Child(root, "TimerArea");
		// The timer's label fields are private, so SetPrivate assigns them by name; it searches
		// the type and its bases and throws MissingFieldException if a name no longer matches.
		GameUINetworkTimer timer = go.AddComponent<GameUINetworkTimer>();
		SetPrivate(timer, "_labelSecondsRemainingLeft", Label(go, "LblTimerLeft"));
		SetPrivate(timer, "_labelSecondsRemainingRight", Label(go, "LblTimerRight"));
		return timer;
	}

	private static GameUINewPlayerDialog BuildNewPlayerDialog(GameObject root)
	{
		GameObject go = Child(root, "NewPlayerDialog", false);
		GameUINewPlayerDialog dialog = go.AddComponent<GameUINewPlayerDialog>();
		// The panel, alpha tween and Animation all sit on the dialog object, while the Banner
		// child carries the slide-in position tween, the two labels and three textures.
		dialog.PanelBannerDialog = go.AddComponent<UIPanel>();
		dialog.TweenVisible = Tween<TweenAlpha>(go);
		dialog.DialogAnimation = go.AddComponent<Animation>();
		GameObject banner = Child(go, "Banner");
		dialog.TweenSlideIn = Tween<TweenPosition>(banner);
		dialog.LblRace = Label(banner, "LblRace");
		dialog.LblTurn = Label(banner, "LblTurn");
		dialog.TextureSigil = Child(banner, "TexSigil").AddComponent<UITexture>();
		dialog.TextureLeftBG = Child(banner, "TexLeftBG").AddComponent<UITexture>();
		dialog.TextureRightBG = Child(banner, "TexRightBG").AddComponent<UITexture>();
		return dialog;
	}

	private static GameUIPersonDialog BuildPersonDialog(GameObject root)
	{
		GameObject go = Child(root, "PersonDialog", false);
		GameUIPersonDialog dialog = go.AddComponent<GameUIPersonDialog>();
		dialog.TexPerson = go.AddComponent<UITexture>();
		dialog.TweenVisible = Tween<TweenAlpha>(go);
		dialog.LblDialogue = Label(go, "LblDialogue");
		return dialog;
	}

	private static GameUIGoalDialog BuildGoalDialog(GameObject root)
	{
		GameObject go = Child(root, "GoalDialog", false);
		GameUIGoalDialog dialog = go.AddComponent<GameUIGoalDialog>();
		dialog.TweenVisible = Tween<TweenScale>(go);
		// Starting the scale from zero makes the goal dialog grow in from nothing when the tween
		// plays.
		dialog.TweenVisible.from = Vector3.zero;
		dialog.LblGoal = Label(go, "LblGoal");
		return dialog;
	}

	private static GameUIResultDialog BuildResultDialog(GameObject root)
	{
		GameObject go = Child(root, "DialogResult", false);
		go.AddComponent<UIPanel>();
		GameUIResultDialog dialog = go.AddComponent<GameUIResultDialog>();
		dialog.AnimMain = go.AddComponent<Animation>();
		dialog.LblReason = Label(go, "LblReason");
		dialog.TexResultText = Child(go, "TexResultText").AddComponent<UITexture>();
		dialog.TexLeftAccent = Child(go, "TexLeftAccent").AddComponent<UITexture>();
		dialog.TexRightAccent = Child(go, "TexRightAccent").AddComponent<UITexture>();
		dialog.TexDaqanCrown = Child(go, "TexDaqanCrown").AddComponent<UITexture>();
		// The tap-to-continue label starts hidden, with its own alpha tween.
		dialog.TapContinue = Label(go, "LblTapContinue", false);
		dialog.TapContinueTween = Tween<TweenAlpha>(dialog.TapContinue.gameObject);
		dialog.ParentCampaignVictory = Child(go, "CampaignVictory", false);
		// The reward grid lives under the hidden campaign-victory view, and Rewards is an empty
		// array rather than null, so the dialog holds no reward entries.
		dialog.LayoutRewards = Child(dialog.ParentCampaignVictory, "Rewards").AddComponent<UIGrid>();
		dialog.Rewards = new UIMissionReward[0];
		dialog.ParentCampaignDefeat = Child(go, "CampaignDefeat", false);
		dialog.VictoryFX = Child(go, "VictoryFX", false).AddComponent<ParticleSystem>();
		return dialog;
	}

	private static GameUIMenu BuildMenu(GameObject root)
	{
		GameObject go = Child(root, "InGameMenu", false);
		go.AddComponent<UIPanel>();
		GameUIMenu menu = go.AddComponent<GameUIMenu>();
		menu.TweenVisible = Tween<TweenPosition>(go);
		// Four buttons, MenuButton0 to MenuButton3, each carry their UILabel on the button object
		// itself rather than in a child.
		menu.MenuButtons = new GameUIMenuButton[4];
		for (int i = 0; i < menu.MenuButtons.Length; i++)
		{
			GameObject button = Child(go, "MenuButton" + i);
			menu.MenuButtons[i] = button.AddComponent<GameUIMenuButton>();
			menu.MenuButtons[i].LblButton = button.AddComponent<UILabel>();
		}
		// Each menu view starts hidden and holds its own widgets: the goal labels, the options
		// sliders, the four quit views and help.
		menu.ParentGoal = Child(go, "ViewGoal", false);
		menu.LblGoalTitle = Label(menu.ParentGoal, "LblGoalTitle");
		menu.LblGoalDescription = Label(menu.ParentGoal, "LblGoalDescription");
		menu.ParentOptions = Child(go, "ViewOptions", false);
		menu.SliderSFx = Child(menu.ParentOptions, "SliderSFx").AddComponent<UISlider>();
		menu.SliderMusic = Child(menu.ParentOptions, "SliderMusic").AddComponent<UISlider>();
		menu.ParentQuitCampaignGame = Child(go, "ViewQuitCampaign", false);
		menu.ParentQuitSkirmishGame = Child(go, "ViewQuitSkirmish", false);
		menu.ParentQuitTutorial = Child(go, "ViewQuitTutorial", false);
		menu.ParentQuitMultiplayer = Child(go, "ViewQuitMultiplayer", false);
		menu.ParentHelp = Child(go, "ViewHelp", false);
		return menu;
	}
}
