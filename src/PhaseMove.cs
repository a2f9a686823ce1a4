/// <summary>
/// The move phase; moving on leads to the attack phase.
/// </summary>
public class PhaseMove : PhaseBase
{
	protected override void TransitionToNextPhase()
	{
		_game.TransitionToPhase<PhaseAttack>();
	}
}
