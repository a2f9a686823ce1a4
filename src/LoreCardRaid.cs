/*
 * Raid card: reuses Assault behaviour as an offensive combat-phase card costing 9.
 */
using System;

public class LoreCardRaid : LoreCardAssault
{
    private const String kFxKey = "Effect_Raid";

    public LoreCardRaid()
    {
        _typeID = LoreCardID.Bandits_Raid;
        _playType = LoreCardPlayType.Offensive;
        _phaseIcon = "PhaseCombat";

        Cost = 9;
    }
}
