using UnityEngine;

/// <summary>
/// Button with a label whose colour marks it as the active (selected) one.
/// </summary>
public class GameUIColorButton : MonoBehaviour
{
	public UILabel LblButton;
	public Color ColorActive = Color.white;
	public Color ColorInactive = Color.gray;

	public virtual void OnClicked()
	{
		AudioController.Play(SoundHookID.UI_Button);
	}

	public void SetButtonActive(bool isActive)
	{
		LblButton.color = isActive ? ColorActive : ColorInactive;
	}
}
