using System.Collections;
using UnityEngine;

/// <summary>
/// One step of a player's turn, added to the GameController's object by GameController.TransitionToPhase.
/// It shows itself in the HUD's phase area and moves on when the advance button is tapped, or by itself
/// for an AI player. While a utility runs the phase is paused and taps are ignored.
/// </summary>
public abstract class PhaseBase : MonoBehaviour
{
	protected const float kAIPhaseSeconds = 1.0f;

	protected GameController _game;
	protected GameUIPhaseArea _phaseArea;

	// Phase advances the remote player sent while this side was still between phases.
	private static int _pendingRemoteMoves;

	private bool _isPaused;
	private bool _hasMovedOn;

	public bool IsPaused
	{
		get { return _isPaused; }
	}

	protected bool IsAITurn
	{
		get { return (_game.CurrentPlayer != null && _game.CurrentPlayer.IsAI); }
	}

	/// <summary>
	/// True for the phases that move on by themselves (or by their own steps) rather than by the turn
	/// player's tap, the AI or the remote player.
	/// </summary>
	protected virtual bool MovesOnByItself
	{
		get { return false; }
	}

	private bool IsRemoteTurn
	{
		get { return (_game != null && _game.IsNetworkedGame && !_game.IsCurrentPlayerLocalPlayer); }
	}

	public virtual void BeginPhase()
	{
		_game = GameController.Instance;
		_phaseArea = GameUIManager.Instance.PhaseArea;

		_phaseArea.PhaseTapped -= OnPhaseTapped;
		_phaseArea.PhaseTapped += OnPhaseTapped;

		LoadPhaseArea();

		if (MovesOnByItself)
		{
			return;
		}

		if (IsAITurn)
		{
			StartCoroutine(CoroutineAIPhase());
		}
		else if (IsRemoteTurn && _pendingRemoteMoves > 0)
		{
			--_pendingRemoteMoves;
			StartCoroutine(CoroutineMoveOnNextFrame());
		}
	}

	/// <summary>
	/// A new match starts with no remote phase advances kept.
	/// </summary>
	protected static void ClearPendingRemoteMoves()
	{
		_pendingRemoteMoves = 0;
	}

	/// <summary>
	/// The remote player moved their phase on (a network message). One that arrives while this side is
	/// still between phases is kept for the next phase.
	/// </summary>
	public void MoveOnForRemotePlayer()
	{
		if (!IsRemoteTurn || _game.IsGameOver)
		{
			return;
		}

		if (_hasMovedOn || MovesOnByItself)
		{
			++_pendingRemoteMoves;
			return;
		}

		MoveOn();
	}

	public virtual void EndPhase()
	{
		StopAllCoroutines();

		if (_phaseArea != null)
		{
			_phaseArea.PhaseTapped -= OnPhaseTapped;
			_phaseArea.AdvanceGraphicLocked = false;
		}
	}

	public virtual void PausePhase()
	{
		_isPaused = true;
	}

	public virtual void ResumePhase()
	{
		_isPaused = false;
	}

	/// <summary>
	/// In a networked game the opponent is told that the match is over.
	/// </summary>
	public virtual void SendGameOver(GameResult result)
	{
		if (_game != null && _game.IsNetworkedGame)
		{
			NetworkMessageController.SendGameOver(result);
		}
	}

	/// <summary>
	/// Nothing in this version has to be done before a phase may end, so its advance button is ready at
	/// once. An AI player's button is locked: taps are ignored (holding it speeds play up).
	/// </summary>
	protected virtual void LoadPhaseArea()
	{
		_phaseArea.AdvanceGraphicLocked = false;
		_phaseArea.LoadPhase(this);
		_phaseArea.SetPhaseProgress(this, 1.0f);

		if (IsAITurn)
		{
			_phaseArea.AdvanceGraphicLocked = true;
		}
	}

	protected virtual void OnPhaseTapped()
	{
		if (_isPaused || IsAITurn || _game.IsGameOver)
		{
			return;
		}

		// In a networked game only the player whose turn it is moves the phase on, and the other side
		// is told.
		if (IsRemoteTurn)
		{
			return;
		}

		if (!_hasMovedOn)
		{
			MoveOn();
			if (_game.IsNetworkedGame)
			{
				NetworkMessageController.SendPhaseAdvance();
			}
		}
	}

	/// <summary>
	/// Starts the transition to the next phase once; later calls are ignored.
	/// </summary>
	protected void MoveOn()
	{
		if (_hasMovedOn)
		{
			return;
		}

		_hasMovedOn = true;
		TransitionToNextPhase();
	}

	protected abstract void TransitionToNextPhase();

	private IEnumerator CoroutineMoveOnNextFrame()
	{
		yield return null;
		MoveOn();
	}

	private IEnumerator CoroutineAIPhase()
	{
		yield return new WaitForSeconds(kAIPhaseSeconds);

		while (_isPaused || !AIBaseLogic.IsRunning)
		{
			yield return null;
		}

		MoveOn();
	}
}
