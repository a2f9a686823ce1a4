/*
 * Serializable unit record whose helpers derive names from the UnitType enum: Daqan_Knights gives
 * the icon path Units/Icons/Circle/Daqan_Knights_circle and the localization key
 * Unit_Daqan_Knights_Name.
 */
using System;

[Serializable]
public class UnitData
{
	private const string kCircleIconPath = "Units/Icons/Circle/";

	public UnitType UnitID;

	public static string GetResourceForUnitType(UnitType type)
	{
		return type.ToString();
	}

	public static string GetCircleIconResourceForUnitType(UnitType type)
	{
		return kCircleIconPath + GetResourceForUnitType(type) + "_circle";
	}

	public static string GetUnitName(UnitType type)
	{
		return Localization.Get("Unit_" + type + "_Name");
	}
}
