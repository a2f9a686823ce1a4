public enum LoreCardPlayType
{
	Offensive,
	Defensive
}
