using UnityEngine;

/// <summary>
/// The marker shown on the hex an action will target.
/// </summary>
public class HexDestination : MonoBehaviour
{
	public enum DestinationType
	{
		Move,
		Attack,
		Lore
	}

	private DestinationType _type;
	private HexController _hex;

	public DestinationType Type
	{
		get { return _type; }
	}

	public HexController Hex
	{
		get { return _hex; }
	}

	public void Show(HexController hex, DestinationType type)
	{
		_hex = hex;
		_type = type;
		transform.position = hex.transform.position;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		_hex = null;
		gameObject.SetActive(false);
	}
}
