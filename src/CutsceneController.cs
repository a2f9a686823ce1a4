/// <summary>
/// Which campaign missions are followed by a cutscene (the mission data's Cutscene flag).
/// </summary>
public static class CutsceneController
{
	public static bool NeedsCutsceneAfterMissionCompletion(Mission.TypeID missionId)
	{
		return Mission.HasCutsceneAfter(missionId);
	}
}
