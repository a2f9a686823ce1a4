using UnityEngine;

/// <summary>
/// The marker shown on the hex an action will target.
/// </summary>
public class HexDestination : MonoBehaviour
{
	public enum DestinationType
	{
		Lore
	}

	public void Show(HexController hex)
	{
		transform.position = hex.transform.position;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
