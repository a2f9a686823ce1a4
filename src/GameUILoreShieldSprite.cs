using UnityEngine;

/// <summary>
/// Shield mark shown beside a player while a defensive lore card of theirs is in play.
/// </summary>
public class GameUILoreShieldSprite : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
