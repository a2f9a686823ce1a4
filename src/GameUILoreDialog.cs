using UnityEngine;

public class GameUILoreDialog : MonoBehaviour
{
	private const string kLoreBGPath = "Lore/LoreBG_";

	/// <summary>
	/// The background follows the faction, for example "Lore/LoreBG_Daqan".
	/// </summary>
	public static void LoadLoreBGTexture(UITexture texture, Faction faction)
	{
		UITextureResourceWrapper.ResourceWrapperLoad(texture, kLoreBGPath + faction);
	}
}
