/*
 * A hex's occupant; IsEmpty holds while no unit is set.
 */
using System;

[Serializable]
public class HexData
{
	public const string kTag = "Hex";

	public UnitController CurrentUnit;

	public bool IsEmpty
	{
		get { return CurrentUnit == null; }
	}
}
