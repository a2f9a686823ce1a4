/// <summary>
/// The match's first phase: shows the players' areas, the score area and the mission's location, then
/// waits for the first player to start.
/// </summary>
public class PhaseDeployment : PhaseBase
{
	public override void BeginPhase()
	{
		GameController game = GameController.Instance;
		GameUIManager gameUI = GameUIManager.Instance;

		ClearPendingRemoteMoves();
		InteractionManager.Instance.SetInputEnabled(!game.CurrentPlayer.IsAI);

		if (!NetworkController.IsNetGameConnected)
		{
			// A networked game loaded them while starting.
			game.LoadPlayerAreas();
		}
		gameUI.PlayerArea.Show();
		gameUI.EnemyArea.Show();

		PlayerController firstPlayer = game.GetPlayerForID(0);
		PlayerController secondPlayer = game.GetPlayerForID(1);
		PlayerController scorePlayer = (game.LocalPlayer != null) ? game.LocalPlayer : firstPlayer;
		WinConditionBase winCondition = game.CurrentMission.GetWinConditionForPlayerID(scorePlayer.Data.ID);
		if (winCondition != null)
		{
			gameUI.ScoreArea.LoadArea(firstPlayer, firstPlayer.Data.Score, secondPlayer, secondPlayer.Data.Score,
				winCondition.GoalType, winCondition.Value);
			gameUI.ScoreArea.ShowScoreArea();
		}

		gameUI.StartArea.ShowLocationName(Mission.GetMissionLocation(game.CurrentMission.MissionID));

		gameUI.PhaseArea.Show();
		gameUI.PhaseArea.ShowIcons();

		base.BeginPhase();
	}

	protected override void LoadPhaseArea()
	{
		_phaseArea.AdvanceGraphicLocked = false;
		_phaseArea.LoadPhase(this);
		_phaseArea.SetAdvanceButtonGraphic(GameUIPhaseArea.kAdvanceStart);

		if (IsAITurn)
		{
			_phaseArea.AdvanceGraphicLocked = true;
		}
	}

	protected override void TransitionToNextPhase()
	{
		_game.TransitionToPhase<PhaseLore>();
	}
}
