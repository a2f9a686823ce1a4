/// <summary>
/// The sounds the scripts ask AudioController to play; each plays the clip of its name under Resources/Audio/.
/// </summary>
public enum SoundHookID
{
	None,
	UI_Button,
	UI_MainMenu_Button,
	UI_LaunchMission,
	UI_MenuSlideIn,
	UI_MenuSlideOut,
	UI_PaperSlide,
	UI_Advance_Button_Tap,
	UI_Advance_Button_LightUp,
	UI_Phase_Icon_LightUp,
	UI_Player_TurnBanner,
	UI_Player_MissionVictory,
	UI_Player_VictoryResult,
	UI_Player_MissionDefeat,
	UI_Player_DefeatResult,
	Ability_Catalyst_Daqan
}
