/*
 * A reward that unlocks the mission named by the reward's mission attribute. Its description is
 * that mission's localized title, and its icon is that mission's campaign picture.
 */
using System;
using System.Xml.Linq;

public class MissionRewardMissionUnlock : MissionRewardBase
{
	private Mission.TypeID _mission;

	public MissionRewardMissionUnlock(XElement xmlReward) : base(xmlReward)
	{
		// A missing or unknown mission name makes Enum.Parse throw.
		_mission = (Mission.TypeID)Enum.Parse(typeof(Mission.TypeID), (string)xmlReward.Attribute("mission"));
	}

	public override string Description
	{
		get { return Mission.GetMissionTitle(_mission); }
	}

	public override string IconResource
	{
		get { return UICampaignMissionDetail.GetCampaignMissionImageResourcePath(_mission); }
	}

	public override void Trigger()
	{
		GameUnlocks.UnlockMission(_mission);
	}
}
