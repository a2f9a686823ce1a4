public enum LoreCardID
{
	None,
	Bandits_CleverRuse,
	Bandits_CunningGambit,
	Bandits_Raid,
	Bandits_Ransack,
	Bandits_ShadowBolts
}
