using System.Collections;
using TNet;
using UnityEngine;

/// <summary>
/// The match's messages to the other player: the heartbeat (a received one resets GameController's
/// heartbeat), the game over (a received one ends the match here with the sender's result) and the
/// phase advance (a received one moves the remote player's phase on here).
/// </summary>
public class NetworkMessageController : MonoBehaviour
{
	public const string kHeartbeatMessage = "Heartbeat";
	public const string kGameOverMessage = "GameOver";
	public const string kPhaseAdvanceMessage = "PhaseAdvance";
	private const float kHeartbeatInterval = 5.0f;

	private static NetworkMessageController _instance;

	public static void StartHeartbeat()
	{
		NetworkMessageController controller = EnsureInstance();
		controller.StopAllCoroutines();
		controller.StartCoroutine(controller.CoroutineHeartbeat());
	}

	/// <summary>
	/// Sends the winner's player id and the GameOverID.
	/// </summary>
	public static void SendGameOver(GameResult result)
	{
		if (NetworkController.IsNetGameConnected)
			TNManager.Send(kGameOverMessage, result.WinningPlayerID, (int)result.Result);
	}

	/// <summary>
	/// Tells the other player that the local player moved the current phase on.
	/// </summary>
	public static void SendPhaseAdvance()
	{
		if (NetworkController.IsNetGameConnected)
			TNManager.Send(kPhaseAdvanceMessage);
	}

	private static NetworkMessageController EnsureInstance()
	{
		if (_instance == null)
			_instance = new GameObject("NetworkMessageController").AddComponent<NetworkMessageController>();

		return _instance;
	}

	private void Awake()
	{
		TNManager.AddHandler(kHeartbeatMessage, OnHeartbeatReceived);
		TNManager.AddHandler(kGameOverMessage, OnGameOverReceived);
		TNManager.AddHandler(kPhaseAdvanceMessage, OnPhaseAdvanceReceived);
	}

	private void OnDestroy()
	{
		TNManager.RemoveHandler(kHeartbeatMessage, OnHeartbeatReceived);
		TNManager.RemoveHandler(kGameOverMessage, OnGameOverReceived);
		TNManager.RemoveHandler(kPhaseAdvanceMessage, OnPhaseAdvanceReceived);

		if (_instance == this)
			_instance = null;
	}

	private IEnumerator CoroutineHeartbeat()
	{
		while (NetworkController.IsNetGameConnected)
		{
			TNManager.Send(kHeartbeatMessage);
			yield return new WaitForSeconds(kHeartbeatInterval);
		}
	}

	private void OnHeartbeatReceived(Player sender, object[] args)
	{
		if (GameController.Instance != null)
			GameController.Instance.ResetHeartbeat();
	}

	private void OnGameOverReceived(Player sender, object[] args)
	{
		GameController game = GameController.Instance;
		if (game == null || game.IsGameOver)
			return;

		GameResult result = new GameResult((int)args[0], (GameResult.GameOverID)(int)args[1]);
		PersistentGameObject.Instance.StartCoroutine(game.CoroutineEndGame(result));
	}

	private void OnPhaseAdvanceReceived(Player sender, object[] args)
	{
		// Between phases the old phase is already destroyed but still takes the message and keeps
		// it for the next one, so only a missing phase is skipped.
		GameController game = GameController.Instance;
		if (game != null && !ReferenceEquals(game.CurrentPhase, null))
			game.CurrentPhase.MoveOnForRemotePlayer();
	}
}
