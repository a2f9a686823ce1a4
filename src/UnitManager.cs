using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class UnitManager
{
	private static List<UnitController> _units = new List<UnitController>();
	private static HashSet<UnitType> _usedUnitTypes = new HashSet<UnitType>();

	public static void RegisterUnit(UnitController unit)
	{
		CleanupDeadUnitObjects();
		if (!_units.Contains(unit))
			_units.Add(unit);
	}

	/// <summary>
	/// Collects the unit types on the board, one a frame, so the loading screen keeps moving.
	/// </summary>
	public static IEnumerator CoroutineInitializeUsedUnitTypes()
	{
		CleanupDeadUnitObjects();
		_usedUnitTypes.Clear();

		for (int i = 0; i < _units.Count; ++i)
		{
			if (_units[i] != null && _usedUnitTypes.Add(_units[i].UnitData.UnitID))
				yield return null;
		}
	}

	/// <summary>
	/// Drops the units whose objects have been destroyed.
	/// </summary>
	public static void CleanupDeadUnitObjects()
	{
		_units.RemoveAll(unit => unit == null);
	}
}
