/// <summary>
/// The movement that may follow combat; like the attack phase it hands the turn on.
/// </summary>
public class PhaseMobility : PhaseBase
{
	protected override void TransitionToNextPhase()
	{
		_game.TransitionToPhase<PhaseEndTurn>();
	}
}
