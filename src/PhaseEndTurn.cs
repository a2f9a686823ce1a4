using System.Collections;
using UnityEngine;

/// <summary>
/// Ends the current player's turn by itself: counts the turn, hands over to the next player, checks
/// for game over and goes on to the next player's lore phase. The transition first waits for
/// CoroutineWaitForEndTurn, which shows the next player's turn banner.
/// </summary>
public class PhaseEndTurn : PhaseBase
{
	private const float kBannerSeconds = 1.5f;

	protected override bool MovesOnByItself
	{
		get { return true; }
	}

	public override void BeginPhase()
	{
		base.BeginPhase();
		StartCoroutine(CoroutineEndTurn());
	}

	protected override void LoadPhaseArea()
	{
		_phaseArea.AdvanceGraphicLocked = false;
		_phaseArea.SetAdvanceButtonGraphic(GameUIPhaseArea.kAdvanceDisabled);
	}

	protected override void OnPhaseTapped()
	{
		// This phase moves on by itself.
	}

	public IEnumerator CoroutineWaitForEndTurn()
	{
		GameUINewPlayerDialog banner = GameUIManager.Instance.NewPlayerDialog;
		banner.ShowNewPlayer(GameController.Instance.CurrentPlayer, false);

		yield return new WaitForSeconds(kBannerSeconds);

		banner.HideDialog();
	}

	protected override void TransitionToNextPhase()
	{
		_game.TransitionToPhase<PhaseLore>();
	}

	private IEnumerator CoroutineEndTurn()
	{
		// Runs a frame after the phase began, outside the transition that began it.
		yield return null;

		_game.TurnCount++;
		_game.EndTurn();
		_game.CheckGameOver();

		if (!_game.IsGameOver)
		{
			MoveOn();
		}
	}
}
