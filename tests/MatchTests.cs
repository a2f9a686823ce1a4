/*
 * Drives single missions and one campaign mission through the shared helpers to check how a match
 * ends and what the UI shows. Most tests start a mission and force the end state by setting the
 * turn count or a player's score directly. They then call CheckGameOver and read the result
 * dialog's texture name through ShownResult. Other tests tap through phases, watch an AI turn pass
 * without input, and check the turn banner, scoreboard pips, the in-game menu and the selection
 * area. Each test begins with Start, so no state carries over between tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestGame;

public class MatchTests
{
	/// <summary>The result art that the dialog shows: victory, loss or draw.</summary>
	private static string ShownResult()
	{
		// Waits up to the bound of 2000 for the result dialog to be active in the hierarchy, and
		// fails the test rather than reading a dialog that is not up.
		Assert.True(FrameDriver.RunUntil(() => Shows("DialogResult"), 2000));
		// The caller compares this texture name with "victory", "loss" or "draw".
		return Find<GameUIResultDialog>().TexResultText.mainTexture.name;
	}

	[Fact]
	public void SingleMissionPlaysToItsResultAndReturnsToMainMenu()
	{
		StartMission("OnMission2A");
		// Host.Play must report true before the game-over flag and the reason text are checked.
		Assert.True(Host.Play());
		Assert.True(GameController.Instance.IsGameOver);
		Assert.Equal("You held the Border for three rounds.", Find<GameUIResultDialog>().LblReason.text);

		// Step asserts that the handler ran, and returning to the main menu from a single mission
		// should leave the menu set to reopen on the replay option.
		Step("GameUIResultDialog.OnReturnMainMenu");
		Assert.Equal(LevelLoader.kSceneMainMenu, Application.loadedLevelName);
		Assert.Equal(MainMenuController.TitleScreenMenu.ReplayMission, MainMenuController.StartingMenu);
	}

	[Fact]
	public void PhasesRunInOrderAndTheTurnPassesToTheOtherPlayer()
	{
		GameController game = StartMission("OnMission2A");
		List<string> phases = new List<string>();
		// Records each phase's type name in the order PhaseBegan fires, so phases begun before
		// this subscription, such as deployment, are not in the list.
		game.PhaseBegan += phase => phases.Add(phase.GetType().Name);
		// Kept so the test can check that, after one full turn, the current player is the enemy of
		// whoever started.
		PlayerController first = game.CurrentPlayer;

		// Tapping stops once end turn begins, and the wait that follows lets the turn pass to the
		// next lore phase without more taps.
		TapUntilPhase<PhaseEndTurn>();
		WaitForPhase<PhaseLore>();

		Assert.Equal(new[] { "PhaseLore", "PhaseCommand", "PhaseMove", "PhaseAttack", "PhaseEndTurn", "PhaseLore" }, phases);
		Assert.Equal(1, game.TurnCount);
		Assert.Same(game.GetEnemyToPlayer(first), game.CurrentPlayer);
	}

	[Fact]
	public void AnAIPlayersPhasesMoveOnWithoutTaps()
	{
		GameController game = StartMission("OnMission2A");
		TapUntilPhase<PhaseEndTurn>();
		WaitForPhase<PhaseLore>();
		Assert.True(game.CurrentPlayer.IsAI);
		// Input is expected to stay off while the AI plays, and to come back on once TurnCount
		// reaches 2 and the human is current again.
		Assert.False(InteractionManager.Instance.GetInputEnabled());

		Assert.True(FrameDriver.RunUntil(() => game.TurnCount == 2, 2000));
		Assert.False(game.CurrentPlayer.IsAI);
		Assert.True(InteractionManager.Instance.GetInputEnabled());
	}

	[Fact]
	public void RoundLimitWinsForItsPlayer()
	{
		GameController game = StartMission("OnMission2A");
		// Sets TurnCount straight to 6 instead of playing, which puts the match at the round limit
		// that CheckGameOver tests.
		game.TurnCount = 6;
		game.CheckGameOver();
		Assert.Equal("victory", ShownResult());
	}

	[Fact]
	public void ReachingTheScoreWinsForItsPlayer()
	{
		GameController game = StartMission("OnMission2A");
		// Picks whichever of players 0 and 1 is not the local player, so the AI reaching a score
		// of 8 shows the local player a loss.
		PlayerController ai = game.LocalPlayer == game.GetPlayerForID(0) ? game.GetPlayerForID(1) : game.GetPlayerForID(0);
		ai.Data.Score = 8;
		game.CheckGameOver();
		Assert.Equal("loss", ShownResult());
	}

	[Fact]
	public void BothConditionsMetAtOnceIsATie()
	{
		GameController game = StartMission("OnMission2A");
		// The enemy reaching the score and the round limit being met in the same check should give
		// a draw with the tie reason, not a win for either side.
		game.GetEnemyToPlayer(game.LocalPlayer).Data.Score = 8;
		game.TurnCount = 6;
		game.CheckGameOver();
		Assert.Equal("draw", ShownResult());
		Assert.Equal(Localization.Get("UI_Result_GameOver_Tie_Tie"), Find<GameUIResultDialog>().LblReason.text);
	}

	/// <summary>
	/// Starts a new campaign, then loads the mission's map directly with ActiveMission set first,
	/// and expects the resulting match to count as a campaign game.
	/// </summary>
	private static GameController StartCampaignMission()
	{
		Start();
		Step("Demo_Start.OnNewCampaign");
		PersistentGameObject.Instance.ActiveMission = Mission.TypeID.Campaign2A;
		LevelLoader.Instance.LoadMap(new Mission(Mission.TypeID.Campaign2A).MapScene);
		WaitForPhase<PhaseDeployment>();
		Assert.True(GameController.Instance.IsCampaignGame);
		return GameController.Instance;
	}

	[Fact]
	public void CampaignVictoryIsRecordedAndLeadsToTheCampaignMap()
	{
		GameController game = StartCampaignMission();
		CampaignData data = PersistentGameObject.Instance.GetComponent<CampaignData>();
		// A TurnCount of 100 passes the round limit without any play.
		game.TurnCount = 100;
		game.CheckGameOver();
		Assert.Equal("victory", ShownResult());

		// The result and the completed mission are checked only after OnContinueCampaign, in the
		// save data and in the slot file.
		Step("GameUIResultDialog.OnContinueCampaign");
		Assert.Equal(Mission.Result.Success, data.CurrentMissionResult);
		Assert.Contains(Mission.GetResourceName(Mission.TypeID.Campaign2A), SavedCompletedMissions());
	}

	[Fact]
	public void CampaignTieOffersTheReplayAndMapButtons()
	{
		GameController game = StartCampaignMission();
		game.GetEnemyToPlayer(game.LocalPlayer).Data.Score = 8;
		game.TurnCount = 100;
		game.CheckGameOver();
		Assert.Equal("draw", ShownResult());
		// A campaign draw should also bring up the panel named CampaignDefeat within the bound of
		// 200.
		Assert.True(FrameDriver.RunUntil(() => Shows("CampaignDefeat"), 200));
	}

	[Fact]
	public void ATurnBannerShownAgainWhileTheLastOneHidesStaysUp()
	{
		GameController game = StartMission("OnMission2A");
		GameUINewPlayerDialog banner = GameUIManager.Instance.NewPlayerDialog;
		// Shows the banner, hides it after 10 frames, then shows it again while the hide is still
		// under way, so the earlier hide must not deactivate it once 60 more frames have run.
		banner.ShowNewPlayer(game.CurrentPlayer, false);
		FrameDriver.Run(10);
		banner.HideDialog();
		FrameDriver.Run(10);
		banner.ShowNewPlayer(game.CurrentPlayer, false);
		FrameDriver.Run(60);
		Assert.True(banner.gameObject.activeSelf);
	}

	[Fact]
	public void HiddenPipsStayUnlitAndAnAreaWithoutScoreboardStillHides()
	{
		StartMission("OnMission2A");
		GameUIPlayerArea area = GameUIManager.Instance.EnemyArea;
		GameUIScoreboard board = area.Scoreboard;
		// Pip colours are copied before Initialize is called with its last argument true, and they
		// must be unchanged even after a score of 5.
		Color[] before = System.Array.ConvertAll(board.Pips, pip => pip.color);
		board.Initialize(Color.red, "Scoreboard/objective_vp", 3, null, true);
		board.SetScore(5);
		Assert.Equal(before, System.Array.ConvertAll(board.Pips, pip => pip.color));

		Assert.True(area.gameObject.activeSelf);
		// Clearing Scoreboard checks that Hide still finishes and deactivates an area that has no
		// scoreboard.
		area.Scoreboard = null;
		area.Hide();
		Assert.True(FrameDriver.RunUntil(() => !area.gameObject.activeSelf, 200));
	}

	[Fact]
	public void InGameMenuOpensOnMenuButtonAndEscapeClosesIt()
	{
		StartMission("OnMission2A");
		Step("GameUIManager.OnMenuTapped");
		Assert.True(Shows("InGameMenu"));
		// Escape is sent as a key step rather than as a button handler.
		Step("key:Escape");
		Assert.False(Shows("InGameMenu"));
	}

	[Fact]
	public void SelectingAUnitShowsItsNameAndDeselectingHidesIt()
	{
		GameController game = StartMission("OnMission2A");
		UnitController unit = Named("Unit_0").GetComponent<UnitController>();
		game.SelectUnit(unit);
		// Five frames let the selection UI catch up before it is checked.
		FrameDriver.Run(5);
		Assert.Same(unit, game.SelectedUnit);
		Assert.True(Shows("SelectionArea"));
		game.DeselectCurrentUnit(true);
		FrameDriver.Run(5);
		Assert.Null(game.SelectedUnit);
		Assert.False(Shows("SelectionArea"));
	}
}
