/// <summary>
/// Player sides; lobby XML names them, and they pick the lore background.
/// </summary>
public enum Faction
{
	Daqan,
	Uthuk,
	Bandit
}
