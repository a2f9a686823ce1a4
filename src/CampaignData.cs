/*
 * Keeps one campaign's progress (the current mission and its result, the completed missions and
 * the army) and writes or reads it as one XML file per slot. Save and Load both remember the slot
 * name, so a later parameterless Save writes back to that file. InitializePlayerArmy hands the
 * army to a player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// A campaign in progress, on the persistent object while a campaign is played. Saved as an XML file
/// per slot under Application.persistentDataPath.
/// </summary>
public class CampaignData : MonoBehaviour
{
	private const string kSlotFileExtension = ".xml";
	private const string kDefaultSlot = "Slot1";

	/// <summary>
	/// Kept in completion order without duplicates, since AddCompletedMission skips a mission
	/// already listed.
	/// </summary>
	private readonly List<Mission.TypeID> _completedMissions = new List<Mission.TypeID>();
	private readonly List<PlayerArmyUnit> _army = new List<PlayerArmyUnit>();
	private string _slotName = kDefaultSlot;

	public Mission.TypeID CurrentMissionID { get; set; }

	public Mission.Result CurrentMissionResult { get; set; }

	public static string GetSlotPathForSlotName(string slotName)
	{
		return Path.Combine(Application.persistentDataPath, slotName + kSlotFileExtension);
	}

	/// <summary>
	/// A new campaign: nothing completed, no army, the first campaign mission next.
	/// </summary>
	public void ResetCampaign()
	{
		_completedMissions.Clear();
		_army.Clear();
		CurrentMissionID = Mission.TypeID.Campaign1;
		CurrentMissionResult = Mission.Result.Failure;
	}

	public void AddCompletedMission(Mission.TypeID missionId)
	{
		if (!_completedMissions.Contains(missionId))
			_completedMissions.Add(missionId);
	}

	/// <summary>
	/// Gives the player the campaign's army in place of any army it had.
	/// </summary>
	public void InitializePlayerArmy(PlayerController player)
	{
		player.ClearArmy();
		foreach (PlayerArmyUnit unit in _army)
		{
			player.AddArmyUnit(unit.Type, unit.Qty);
		}
	}

	/// <summary>
	/// Saves to the slot last saved or loaded.
	/// </summary>
	public void Save()
	{
		Save(_slotName);
	}

	public void Save(string slotName)
	{
		// Stored before writing, so the parameterless Save uses this slot from now on.
		_slotName = slotName;

		XElement xmlCompleted = new XElement("CompletedMissions");
		foreach (Mission.TypeID missionId in _completedMissions)
		{
			xmlCompleted.Add(new XElement("Mission", Mission.GetResourceName(missionId)));
		}

		XElement xmlArmy = new XElement("Army");
		foreach (PlayerArmyUnit unit in _army)
		{
			xmlArmy.Add(new XElement("Unit", new XAttribute("type", unit.Type), new XAttribute("qty", unit.Qty)));
		}

		XElement xml = new XElement("Campaign",
			new XElement("CurrentMission", Mission.GetResourceName(CurrentMissionID)),
			new XElement("CurrentMissionResult", CurrentMissionResult),
			xmlCompleted,
			xmlArmy);

		string path = GetSlotPathForSlotName(slotName);
		// Creates any missing folders of the path; xml.Save then replaces an existing file.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		xml.Save(path);
	}

	public void Load(string slotName)
	{
		_slotName = slotName;
		// Resetting first means anything the file lacks keeps its reset value, and if
		// XElement.Load throws, the campaign stays reset.
		ResetCampaign();

		XElement xml = XElement.Load(GetSlotPathForSlotName(slotName));
		CurrentMissionID = ParseEnum(xml.Element("CurrentMission"), Mission.TypeID.Campaign1);
		CurrentMissionResult = ParseEnum(xml.Element("CurrentMissionResult"), Mission.Result.Failure);

		XElement xmlCompleted = xml.Element("CompletedMissions");
		if (xmlCompleted != null)
		{
			foreach (XElement xmlMission in xmlCompleted.Elements("Mission"))
			{
				// An entry that does not parse becomes Campaign1, so two such entries add
				// Campaign1 only once.
				AddCompletedMission(ParseEnum(xmlMission, Mission.TypeID.Campaign1));
			}
		}

		XElement xmlArmy = xml.Element("Army");
		if (xmlArmy != null)
		{
			foreach (XElement xmlUnit in xmlArmy.Elements("Unit"))
			{
				UnitType type;
				// A unit whose type does not parse is skipped; a unit without a qty attribute gets
				// 0.
				if (Enum.TryParse((string)xmlUnit.Attribute("type"), out type))
					_army.Add(new PlayerArmyUnit(type, (int?)xmlUnit.Attribute("qty") ?? 0));
			}
		}
	}

	/// <summary>
	/// Falls back when the element is missing or its text does not parse. Enum.TryParse is
	/// case-sensitive here and also accepts numeric text, so "3" gives the value 3 of T.
	/// </summary>
	private static T ParseEnum<T>(XElement xml, T fallback) where T : struct
	{
		T value;
		if (xml != null && Enum.TryParse(xml.Value, out value))
			return value;
		return fallback;
	}
}
