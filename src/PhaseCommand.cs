/// <summary>
/// The command phase; moving on leads to the move phase.
/// </summary>
public class PhaseCommand : PhaseBase
{
	protected override void TransitionToNextPhase()
	{
		_game.TransitionToPhase<PhaseMove>();
	}
}
