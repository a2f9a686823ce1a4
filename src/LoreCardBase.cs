/// <summary>
/// Holds a lore card's id and phase icon, and builds the card's localization keys and medium image
/// path from the id's enum name; for example, None gives "Lore_None_Name", "Lore_None_Player" and
/// "Lore/Medium/None".
/// </summary>
public class LoreCardBase
{
	private const string kLoreImagePath = "Lore/Medium/";

	protected LoreCardID _typeID;
	protected string _phaseIcon = string.Empty;

	public LoreCardID ID
	{
		get { return _typeID; }
	}

	public string PhaseSpriteIcon
	{
		get { return _phaseIcon; }
	}

	public static string GetLoreName(LoreCardID id)
	{
		return Localization.Get("Lore_" + id + "_Name");
	}

	public static string GetPlayerLoreDescription(LoreCardID id)
	{
		return Localization.Get("Lore_" + id + "_Player");
	}

	public static string GetEnemyLoreDescription(LoreCardID id)
	{
		return Localization.Get("Lore_" + id + "_Enemy");
	}

	public static string GetLoreMediumImageResourcePath(LoreCardID id)
	{
		return kLoreImagePath + id;
	}
}
