using System;
using UnityEngine;

public class GameUIManager : MonoBehaviour
{
	private static GameUIManager _instance;

	public GameUIPhaseArea PhaseArea;
	public GameUIPlayerArea PlayerArea;
	public GameUIPlayerArea EnemyArea;
	public GameUIScoreArea ScoreArea;
	public GameUIStartArea StartArea;
	public GameUISelectionArea SelectionArea;
	public GameUILoreArea LoreArea;
	public GameUINotificationArea NotificationArea;
	public GameUINetworkTimer TimerArea;
	public GameUINewPlayerDialog NewPlayerDialog;
	public GameUIPersonDialog PersonDialog;
	public GameUIGoalDialog GoalDialog;
	public GameUIResultDialog DialogResult;
	public GameUIMenu InGameMenu;
	public GameUIDarkeningLayer DarkeningAllUI;

	public event Action MenuTapped = delegate {};

	public static GameUIManager Instance
	{
		get { return _instance; }
	}

	public IGameDialog ActiveDialog { get; set; }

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
		// Escape closes the open dialog first; with none open it asks for the in-game menu. The
		// open menu closes itself on Escape.
		if (!Input.GetKeyDown(KeyCode.Escape) || InGameMenu.gameObject.activeInHierarchy)
		{
			return;
		}

		if (ActiveDialog != null && ActiveDialog.IsVisible)
		{
			ActiveDialog.HideDialog();
			ActiveDialog = null;
		}
		else if (InteractionManager.Instance.GetInputEnabled())
		{
			MenuTapped();
		}
	}

	public void OnMenuTapped()
	{
		MenuTapped();
	}

	public void ShowInGameMenu()
	{
		InGameMenu.ShowDialog();
	}

	public GameUIPlayerArea GetPlayerAreaForPlayer(PlayerController player)
	{
		if (PlayerArea.Model == player)
			return PlayerArea;
		if (EnemyArea.Model == player)
			return EnemyArea;

		// Before the areas are loaded, the local player's side is the player area.
		return player.IsLocalPlayer ? PlayerArea : EnemyArea;
	}

	public void UpdateScoreForPlayer(PlayerController player)
	{
		ScoreArea.AnimatePointsForPlayer(player, player.Data.Score);

		// Only an area already loaded with this player has a scoreboard set up for them.
		GameUIPlayerArea area = GetPlayerAreaForPlayer(player);
		if (area.Model == player && area.Scoreboard != null)
			area.Scoreboard.SetScore(player.Data.Score);
	}
}
