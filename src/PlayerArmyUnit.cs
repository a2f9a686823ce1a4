/*
 * A serializable unit type and count; PlayerController keeps one per type.
 */
using System;

[Serializable]
public class PlayerArmyUnit
{
	public UnitType Type;
	public int Qty;

	public PlayerArmyUnit(UnitType type, int qty)
	{
		Type = type;
		Qty = qty;
	}
}
