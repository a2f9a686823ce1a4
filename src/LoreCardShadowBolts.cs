/*
 * Shadow Bolts card: reuses Enchanted Arrows behaviour as an offensive combat-phase card costing
 * 6.
 */
using System;

public class LoreCardShadowBolts : LoreCardEnchantedArrows
{
    private const String kFxKey = "Effect_ShadowBolts";

    public LoreCardShadowBolts()
    {
        _typeID = LoreCardID.Bandits_ShadowBolts;
        _playType = LoreCardPlayType.Offensive;
        _phaseIcon = "PhaseCombat";

        Cost = 6;
    }
}
