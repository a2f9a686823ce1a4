/// <summary>
/// Lore card ids, whose names form LoreCardBase's localization keys and image paths.
/// </summary>
public enum LoreCardID
{
	None
}
