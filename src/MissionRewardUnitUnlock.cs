/*
 * A reward that unlocks the unit type named by the unit attribute. Its description is localized
 * from the description key, and its icon is the unit type's circle icon.
 */
using System;
using System.Xml.Linq;

public class MissionRewardUnitUnlock : MissionRewardBase
{
	private UnitType _unit;
	private string _descriptionKey;

	public MissionRewardUnitUnlock(XElement xmlReward) : base(xmlReward)
	{
		_unit = (UnitType)Enum.Parse(typeof(UnitType), (string)xmlReward.Attribute("unit"));
		// Without a description attribute the key stays null.
		_descriptionKey = (string)xmlReward.Attribute("description");
	}

	public override string Description
	{
		get { return Localization.Get(_descriptionKey); }
	}

	public override string IconResource
	{
		get { return UnitData.GetCircleIconResourceForUnitType(_unit); }
	}

	public override void Trigger()
	{
		GameUnlocks.UnlockUnit(_unit);
	}
}
