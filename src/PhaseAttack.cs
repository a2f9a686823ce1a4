/// <summary>
/// The attack phase; moving on hands the turn to PhaseEndTurn.
/// </summary>
public class PhaseAttack : PhaseBase
{
	protected override void TransitionToNextPhase()
	{
		_game.TransitionToPhase<PhaseEndTurn>();
	}
}
