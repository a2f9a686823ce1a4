/// <summary>
/// Clever Ruse card: reuses Battle Cry behaviour as an offensive combat-phase card costing 4.
/// </summary>
public class LoreCardCleverRuse : LoreCardBattleCry
{
    public LoreCardCleverRuse()
    {
        _typeID = LoreCardID.Bandits_CleverRuse;
        _playType = LoreCardPlayType.Offensive;
        _phaseIcon = "PhaseCombat";
        _fxTextKey = "Effect_CleverRuse";

        Cost = 4;
    }
}
