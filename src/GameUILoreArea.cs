using UnityEngine;

/// <summary>
/// The local player's lore area, headed by their name; hidden without a player.
/// </summary>
public class GameUILoreArea : MonoBehaviour
{
	public UILabel LblPlayerName;

	public void LoadPlayer(PlayerController player)
	{
		if (player == null)
		{
			gameObject.SetActive(false);
			return;
		}

		LblPlayerName.text = player.Data.PlayerName;
		gameObject.SetActive(true);
	}
}
