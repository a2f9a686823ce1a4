/// <summary>
/// Ransack card: reuses Plunder behaviour as an offensive combat-phase card with no cost.
/// </summary>
public class LoreCardRansack : LoreCardPlunder
{
    public LoreCardRansack()
    {
        _typeID = LoreCardID.Bandits_Ransack;
        _playType = LoreCardPlayType.Offensive;
        _phaseIcon = "PhaseCombat";

        Cost = 0;
    }
}
