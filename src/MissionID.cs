/// <summary>
/// Short names for mission ids that the menus compare against.
/// </summary>
public static class MissionID
{
	public const Mission.TypeID T0_Tutorial = Mission.TypeID.TutorialBasic;
}
