using UnityEngine;

/// <summary>
/// One reward slot of the result screen and the mission picker: the reward's icon and text.
/// </summary>
public class UIMissionReward : MonoBehaviour
{
	public UITexture TextureReward;
	public UILabel LblDescription;

	private void OnDestroy()
	{
		if (TextureReward != null)
			UITextureResourceWrapper.ResourceWrapperUnload(TextureReward);
	}

	public void LoadReward(MissionRewardBase reward)
	{
		if (LblDescription != null)
			LblDescription.text = reward.Description;

		if (TextureReward != null)
			UITextureResourceWrapper.ResourceWrapperLoad(TextureReward, reward.IconResource);
	}
}
