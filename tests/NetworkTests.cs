/*
 * Checks how a networked match ends: the opponent leaving, a dropped connection, missing
 * heartbeats and the turn timer run out, and that leaving the result screen opens the multiplayer
 * menu. StartNetGame connects the local player and joins one opponent. It then sets the custom
 * mission XML as the lobby would and loads the map, returning the opponent so tests can send from
 * it or remove it. ResultReason waits for the result dialog and returns its reason text, which
 * each test compares with a localized string.
 */
using System.Xml.Linq;
using TNet;
using UnityEngine;
using Xunit;
using static TestGame;

public class NetworkTests
{
	/// <summary>
	/// Two players with net ids 1 and 2 and passAndPlay off, and the mission attribute names the
	/// same mission whose map StartNetGame loads.
	/// </summary>
	private const string kLobbyXml = "<CustomMission mission=\"Campaign2A\" passAndPlay=\"false\">"
		+ "<Player netId=\"1\" name=\"Alice\" faction=\"Daqan\" /><Player netId=\"2\" name=\"Bob\" faction=\"Uthuk\" /></CustomMission>";

	/// <summary>A networked match as the lobby leaves it: connected, two players, the custom mission set.</summary>
	private static Player StartNetGame()
	{
		Start();
		TNServerStandIn.Connect("Alice");
		Player opponent = TNServerStandIn.JoinPlayer("Bob");
		// The XML is set before the map loads, and the assert below expects the loaded match to be
		// networked.
		PersistentGameObject.Instance.CustomMissionXML = XElement.Parse(kLobbyXml);
		LevelLoader.Instance.LoadMap(new Mission(Mission.TypeID.Campaign2A).MapScene);
		WaitForPhase<PhaseDeployment>();
		Assert.True(GameController.Instance.IsNetworkedGame);
		return opponent;
	}

	private static string ResultReason()
	{
		Assert.True(FrameDriver.RunUntil(() => Shows("DialogResult"), 2000));
		return Find<GameUIResultDialog>().LblReason.text;
	}

	/// <summary>Runs the given seconds of frames, the opponent sending a heartbeat every 5 s.</summary>
	private static void RunWithHeartbeats(Player opponent, float seconds)
	{
		// Each pass sends one heartbeat, then runs 5 seconds of frames, and stops early once the
		// game is over; for 60 seconds that makes 12 passes, since run goes 0, 5, and so on up to
		// 55.
		for (float run = 0f; run < seconds && !GameController.Instance.IsGameOver; run += 5f)
		{
			TNServerStandIn.SendFrom(opponent, NetworkMessageController.kHeartbeatMessage);
			FrameDriver.Run((int)(5f / FrameDriver.kStepSeconds));
		}
	}

	[Fact]
	public void OpponentLeavingEndsTheMatchAsAWin()
	{
		Player opponent = StartNetGame();
		TNServerStandIn.Leave(opponent);
		Assert.Equal(Localization.Get("UI_Result_GameOver_Opponent_Left_Victory"), ResultReason());
		Assert.Equal(GameController.Instance.LocalPlayer, GameController.Instance.GetPlayerForID(0));
	}

	[Fact]
	public void DroppedConnectionEndsTheMatchAsDisconnected()
	{
		StartNetGame();
		TNServerStandIn.Drop();
		Assert.Equal(Localization.Get("UI_Result_GameOver_Opponent_Disconnected_Victory"), ResultReason());
	}

	[Fact]
	public void HeartbeatsKeepTheMatchAliveAndTheirLossEndsIt()
	{
		Player opponent = StartNetGame();
		RunWithHeartbeats(opponent, 60f);
		Assert.False(GameController.Instance.IsGameOver);
		// The last loop pass already ran 5 seconds after its heartbeat, so these 51 silent seconds
		// make 56 without one, which should trigger the disconnect.
		FrameDriver.Run((int)(51f / FrameDriver.kStepSeconds));
		Assert.Equal(Localization.Get("UI_Result_GameOver_Opponent_Disconnected_Victory"), ResultReason());
	}

	[Fact]
	public void TurnCountdownAtZeroEndsTheMatchForTheOtherPlayer()
	{
		Player opponent = StartNetGame();
		Assert.True(Shows("LblTimerLeft"));
		// Heartbeats continue for 5 seconds past kTurnSeconds, so only the turn timer can end the
		// match, and the local player loses on timeout.
		RunWithHeartbeats(opponent, NetworkGameTimer.kTurnSeconds + 5f);
		Assert.Equal(Localization.Get("UI_Result_GameOver_Timeout_Defeat"), ResultReason());
		Assert.False(Shows("LblTimerLeft"));
	}

	[Fact]
	public void ReturningToMainMenuDisconnectsAndOpensMultiplayerMenu()
	{
		// The opponent leaving produces a result dialog to return from.
		TNServerStandIn.Leave(StartNetGame());
		ResultReason();
		Step("GameUIResultDialog.OnReturnMainMenu");
		Assert.Equal(LevelLoader.kSceneMainMenu, Application.loadedLevelName);
		Assert.False(NetworkController.IsConnected);
		Assert.Equal(MainMenuController.TitleScreenMenu.Multiplayer, MainMenuController.StartingMenu);
	}
}
