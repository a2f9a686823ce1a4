using UnityEngine;

/// <summary>
/// Face of a command card: its name.
/// </summary>
public class GameUICommandCardView : MonoBehaviour
{
	public UILabel LblTitle;

	public void LoadCommandCard(CommandCardBase card, bool isVisible)
	{
		LblTitle.text = card.Title;
		gameObject.SetActive(isVisible);
	}
}
