using UnityEngine;

/// <summary>
/// Mission detail view of the campaign screens; the picker borrows its image path.
/// </summary>
public class UICampaignMissionDetail : MonoBehaviour
{
	private const string kMissionImagePath = "MissionImages/";

	public static string GetCampaignMissionImageResourcePath(Mission.TypeID missionId)
	{
		return kMissionImagePath + Mission.GetResourceName(missionId);
	}
}
