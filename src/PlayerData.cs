/*
 * Serializable record of one player; FactionIcon appends the faction's enum name to
 * Factions/Sigil_ to form its icon path.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData
{
	private const string kFactionIconPath = "Factions/Sigil_";

	public int ID;
	public string PlayerName = string.Empty;
	public Faction Faction;
	public Color TintColor = Color.white;
	public int Score;

	public string FactionIcon
	{
		get { return kFactionIconPath + Faction; }
	}
}
