/*
 * Cunning Gambit card: reuses Stalwart Defenders behaviour as a defensive combat-phase card with
 * its own ID and a cost of 5.
 */
using System;

public class LoreCardCunningGambit : LoreCardStalwartDefenders
{
    private const String kFxLocKey = "Effect_CunningGambit";

    private PlayerController _castingPlayer;

    public LoreCardCunningGambit()
    {
        _typeID = LoreCardID.Bandits_CunningGambit;
        _playType = LoreCardPlayType.Defensive;
        _phaseIcon = "PhaseCombat";

        Cost = 5;
    }
}
