/// <summary>
/// The lore phase; moving on leads to the command phase.
/// </summary>
public class PhaseLore : PhaseBase
{
	protected override void TransitionToNextPhase()
	{
		_game.TransitionToPhase<PhaseCommand>();
	}
}
