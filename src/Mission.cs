/*
 * Loads a mission's XML from the Missions/ resources and reads its map scene, rewards, players and
 * win conditions. The static helpers read one field each (the localized title, goal, description
 * or location, or the expansion and cutscene flags) and load the XML again on every call. A match
 * runs InitializeMission as a coroutine to set up both players and their win conditions.
 * IsGameOver reports a result only once that setup has finished, and Cleanup stops the net timers
 * and clears this state again. TriggerRewards gives every parsed reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

public class Mission
{
	public enum TypeID
	{
		Campaign1,
		/// <summary>
		/// TutorialBasic shares Campaign1's value 0, so the next member, Campaign2A, is 1.
		/// </summary>
		TutorialBasic = Campaign1,
		Campaign2A,
		Campaign2B,
		Campaign3,
		Campaign4A,
		Campaign4B,
		Campaign5,
		Campaign6,
		Campaign7A,
		Campaign7B,
		Campaign8A,
		Campaign8B,
		Campaign9,
		Campaign10A,
		Campaign10B,
		Campaign11A,
		Campaign11B,
		Campaign11C,
		Campaign11D,
		Campaign12A,
		Campaign12B,
		KingOfHill,
		HoldTheLine,
		Skirmish
	}

	public enum Result
	{
		Success,
		Failure
	}

	private const string kMissionPath = "Missions/";

	private XElement _xml;
	private TypeID _missionId;
	private List<MissionRewardBase> _rewards;
	private List<WinConditionBase> _winConditions = new List<WinConditionBase>();
	private bool _isInitialized;

	public Mission(TypeID missionId) : this(missionId, LoadMissionXML(missionId))
	{
	}

	protected Mission(TypeID missionId, XElement xml)
	{
		_missionId = missionId;
		// A missing resource becomes an empty Mission element, so MapScene reads null and the
		// rewards and players come out empty instead of throwing.
		_xml = xml ?? new XElement("Mission");
		_rewards = ParseRewards(_xml);
	}

	public TypeID MissionID
	{
		get { return _missionId; }
	}

	public string MapScene
	{
		get { return (string)_xml.Element("MapScene"); }
	}

	public virtual bool IsPassAndPlay
	{
		get { return false; }
	}

	public List<MissionRewardBase> Rewards
	{
		get { return _rewards; }
	}

	public bool IsInitialized
	{
		get { return _isInitialized; }
	}

	public static string GetMissionTitle(TypeID missionId)
	{
		return GetLocalizedElement(LoadMissionXML(missionId), "Title");
	}

	public static string GetMissionGoal(TypeID missionId)
	{
		return GetLocalizedElement(LoadMissionXML(missionId), "Goal");
	}

	public static string GetMissionDescription(TypeID missionId)
	{
		return GetLocalizedElement(LoadMissionXML(missionId), "Description");
	}

	public static string GetMissionLocation(TypeID missionId)
	{
		return GetLocalizedElement(LoadMissionXML(missionId), "Location");
	}

	public static bool IsExpansion1CampaignMission(TypeID missionId)
	{
		return ReadFlag(LoadMissionXML(missionId), "Expansion");
	}

	public static bool HasCutsceneAfter(TypeID missionId)
	{
		return ReadFlag(LoadMissionXML(missionId), "Cutscene");
	}

	public static List<TypeID> GetAllCampaignMissions()
	{
		return GetMissions(missionId => !IsExpansion1CampaignMission(missionId));
	}

	public static List<TypeID> GetAllExpansion1Missions()
	{
		return GetMissions(IsExpansion1CampaignMission);
	}

	public static XElement LoadMissionXML(TypeID missionId)
	{
		TextAsset asset = Resources.Load<TextAsset>(kMissionPath + GetResourceName(missionId));
		if (asset == null)
			return null;

		// Only a missing asset gives null; malformed text makes XElement.Parse throw.
		return XElement.Parse(asset.text);
	}

	public static List<MissionRewardBase> ParseRewards(XElement missionXml)
	{
		List<MissionRewardBase> rewards = new List<MissionRewardBase>();
		XElement xmlRewards = missionXml.Element("Rewards");
		if (xmlRewards == null)
			return rewards;

		foreach (XElement xmlReward in xmlRewards.Elements("Reward"))
		{
			// A missing type attribute casts to null and falls to the default case, where it is
			// logged and skipped.
			switch ((string)xmlReward.Attribute("type"))
			{
				case "UnitUnlock":
					rewards.Add(new MissionRewardUnitUnlock(xmlReward));
					break;
				case "MissionUnlock":
					rewards.Add(new MissionRewardMissionUnlock(xmlReward));
					break;
				default:
					DebugBehaviour.LogWarning("Unknown reward type: " + xmlReward);
					break;
			}
		}

		return rewards;
	}

	// Enum.ToString may name Campaign1 by its alias, so the resource name is fixed here.
	public static string GetResourceName(TypeID missionId)
	{
		return (missionId == TypeID.Campaign1) ? "Campaign1" : missionId.ToString();
	}

	public IEnumerator InitializeMission(PlayerController p0, PlayerController p1, HexBoard board)
	{
		_winConditions.Clear();
		PlayerController[] players = { p0, p1 };
		List<XElement> xmlPlayers = new List<XElement>();
		XElement xmlPlayersParent = _xml.Element("Players");
		if (xmlPlayersParent != null)
			xmlPlayers.AddRange(xmlPlayersParent.Elements("Player"));

		// Only pairs that have both a player and a Player element are set up; for example, a
		// single Player element sets up p0 and leaves p1 untouched.
		for (int i = 0; i < players.Length && i < xmlPlayers.Count; ++i)
		{
			SetupPlayer(players[i], i, xmlPlayers[i]);

			XElement xmlWinCondition = xmlPlayers[i].Element("WinCondition");
			if (xmlWinCondition != null)
				_winConditions.Add(new WinConditionBase(xmlWinCondition, players[i]));

			// Turn timers are added only while connected to a net game channel.
			if (NetworkGameTimer.SupportsTimer())
				players[i].gameObject.AddMissingComponent<NetworkGameTimer>().Initialize(i);
		}

		// IsInitialized stays false until after this frame's wait, so IsGameOver reports nothing
		// while the mission is being set up.
		yield return null;

		OnPlayersReady();
		_isInitialized = true;
	}

	protected virtual void SetupPlayer(PlayerController player, int playerId, XElement xmlPlayer)
	{
		player.Data.ID = playerId;
		player.Data.PlayerName = Localization.Get((string)xmlPlayer.Attribute("name"));
		// A missing or unknown faction attribute makes Enum.Parse throw.
		player.Data.Faction = (Faction)Enum.Parse(typeof(Faction), (string)xmlPlayer.Attribute("faction"));
		player.Data.Score = 0;
		// A player with no ai attribute is human.
		player.IsAI = ((bool?)xmlPlayer.Attribute("ai") ?? false);
	}

	protected virtual void OnPlayersReady()
	{
	}

	/// <summary>
	/// Both players meeting their conditions in the same check is a tie.
	/// </summary>
	public bool IsGameOver(out GameResult result)
	{
		result = null;
		if (!_isInitialized)
			return false;

		List<WinConditionBase> met = _winConditions.FindAll(winCondition => winCondition.IsMet());
		if (met.Count == 0)
			return false;

		// For example, if only player 1's condition is met, the result is GameResult(1,
		// GameOver_WinCondition).
		if (met.Count > 1)
			result = new GameResult(-1, GameResult.GameOverID.GameOver_Tie);
		else
			result = new GameResult(met[0].Player.Data.ID, GameResult.GameOverID.GameOver_WinCondition);

		return true;
	}

	public void TriggerRewards()
	{
		foreach (MissionRewardBase reward in _rewards)
		{
			reward.Trigger();
		}
	}

	public WinConditionBase GetWinConditionForPlayerID(int playerId)
	{
		// Returns null when that player had no WinCondition element or after Cleanup.
		return _winConditions.Find(winCondition => winCondition.Player.Data.ID == playerId);
	}

	public virtual void Cleanup()
	{
		// This stops every registered timer, not only this mission's.
		NetworkGameTimer.StopAllTimers();
		_winConditions.Clear();
		_isInitialized = false;
	}

	public override string ToString()
	{
		return GetResourceName(_missionId);
	}

	private static List<TypeID> GetMissions(Predicate<TypeID> match)
	{
		List<TypeID> missions = new List<TypeID>();
		// Enum.GetValues lists both TutorialBasic and Campaign1 with value 0, and the Contains
		// check keeps that value once; ids without a mission resource are left out.
		foreach (TypeID missionId in Enum.GetValues(typeof(TypeID)))
		{
			if (!missions.Contains(missionId) && LoadMissionXML(missionId) != null && match(missionId))
				missions.Add(missionId);
		}

		return missions;
	}

	private static string GetLocalizedElement(XElement xml, string elementName)
	{
		string key = (xml == null) ? null : (string)xml.Element(elementName);
		// A missing XML, a missing element or an empty key gives an empty string, with no
		// localization lookup.
		return string.IsNullOrEmpty(key) ? string.Empty : Localization.Get(key);
	}

	private static bool ReadFlag(XElement xml, string elementName)
	{
		// A missing XML or element reads as false; text that is not a valid xs:boolean makes the
		// conversion throw.
		return xml != null && ((bool?)xml.Element(elementName) ?? false);
	}
}
