/// <summary>
/// Unit kinds, whose names build resource paths and localization keys.
/// </summary>
public enum UnitType
{
	Daqan_Spearmen,
	Daqan_Knights,
	Daqan_RuneGolem,
	Uthuk_Berserkers,
	Uthuk_Beastmen,
	Uthuk_FleshRippers,
	Bandit_Marauders
}
