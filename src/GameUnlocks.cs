using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the player has unlocked, kept in PlayerPrefs. The first mission of the campaign and of the
/// expansion are unlocked from the start; mission rewards unlock more. Expansion missions are
/// available only while the expansion is owned (IAPController.UnlockedDLC1).
/// </summary>
public static class GameUnlocks
{
	private const string kMissionKeyPrefix = "Unlock_Mission_";
	private const string kUnitKeyPrefix = "Unlock_Unit_";

	/// <summary>
	/// A player's unlocks as the lobby passes them along with the player.
	/// </summary>
	public class UnlockPacket
	{
	}

	public static List<Mission.TypeID> GetUnlockedMissions(Predicate<Mission.TypeID> match)
	{
		List<Mission.TypeID> unlocked = new List<Mission.TypeID>();
		AddUnlockedMissions(Mission.GetAllCampaignMissions(), unlocked);
		if (IAPController.UnlockedDLC1)
			AddUnlockedMissions(Mission.GetAllExpansion1Missions(), unlocked);

		return unlocked.FindAll(match);
	}

	public static void UnlockMission(Mission.TypeID missionId)
	{
		PlayerPrefs.SetInt(kMissionKeyPrefix + Mission.GetResourceName(missionId), 1);
		PlayerPrefs.Save();
	}

	public static void UnlockUnit(UnitType unitType)
	{
		PlayerPrefs.SetInt(kUnitKeyPrefix + unitType, 1);
		PlayerPrefs.Save();
	}

	private static void AddUnlockedMissions(List<Mission.TypeID> group, List<Mission.TypeID> unlocked)
	{
		group.Sort();
		for (int i = 0; i < group.Count; i++)
		{
			bool isUnlocked = (i == 0) || PlayerPrefs.GetInt(kMissionKeyPrefix + Mission.GetResourceName(group[i]), 0) == 1;
			if (isUnlocked && !unlocked.Contains(group[i]))
				unlocked.Add(group[i]);
		}
	}
}
