using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// A mission set up by the lobby (PersistentGameObject.CustomMissionXML):
/// <CustomMission mission="Campaign2A" passAndPlay="false">
///   <Player netId="1" name="Alice" faction="Daqan" />
///   <Player netId="-1" name="CPU" faction="Uthuk" />
/// </CustomMission>
/// The map and win conditions come from the named mission's data; the players come from the lobby.
/// A netId of -1 is a computer player (as NetworkLobbyPlayer.NetId gives); an ai attribute, as
/// pass-and-play's two local players have, says it outright.
/// </summary>
public class CustomMission : Mission
{
	private XElement _customXml;
	private List<XElement> _customPlayers;

	public CustomMission(XElement customXml) : this(customXml, ParseMissionId(customXml))
	{
	}

	private CustomMission(XElement customXml, TypeID missionId) : base(missionId, LoadMissionXML(missionId))
	{
		_customXml = customXml;
		_customPlayers = new List<XElement>(customXml.Elements("Player"));
	}

	public override bool IsPassAndPlay
	{
		get { return ((bool?)_customXml.Attribute("passAndPlay") ?? false); }
	}

	/// <summary>
	/// The player id (index in the lobby's list) of the player with that net id, or -1.
	/// </summary>
	public int GetPlayerIdFromNetId(int netId)
	{
		return _customPlayers.FindIndex(xmlPlayer => ((int?)xmlPlayer.Attribute("netId") ?? -1) == netId);
	}

	protected override void SetupPlayer(PlayerController player, int playerId, XElement xmlPlayer)
	{
		base.SetupPlayer(player, playerId, xmlPlayer);
		if (playerId >= _customPlayers.Count)
			return;

		XElement customPlayer = _customPlayers[playerId];
		if (customPlayer.Attribute("name") != null)
			player.Data.PlayerName = (string)customPlayer.Attribute("name");
		if (customPlayer.Attribute("faction") != null)
			player.Data.Faction = (Faction)System.Enum.Parse(typeof(Faction), (string)customPlayer.Attribute("faction"));
		player.IsAI = ((bool?)customPlayer.Attribute("ai") ?? ((int?)customPlayer.Attribute("netId") ?? -1) < 0);
	}

	protected override void OnPlayersReady()
	{
		if (GameController.Instance != null)
			GameController.Instance.StartHeartbeatTimer();
	}

	private static TypeID ParseMissionId(XElement customXml)
	{
		return (TypeID)System.Enum.Parse(typeof(TypeID), (string)customXml.Attribute("mission"));
	}
}
