/*
 * Keeps the scene's hexes, the one selected hex and the destination marker behind static calls.
 * Each call goes through Instance, which searches the scene when no board has registered itself.
 * InitializeBoard fills the hex list and must run before ClearHighlights can reach any hex.
 * Selecting moves the selection by unselecting the old hex's unit and then selecting the new
 * one's.
 */
using System.Collections.Generic;
using UnityEngine;

public class HexBoard : MonoBehaviour
{
	public enum HexHighlightType
	{
		None,
		Selectable,
		Disabled
	}

	private static HexBoard _instance;

	[SerializeField]
	private HexDestination _destination;

	private List<HexController> _hexes = new List<HexController>();
	private HexController _selectedHex;

	public static HexBoard Instance
	{
		get
		{
			// When the scene has no board, this returns null and the static calls do nothing.
			if (_instance == null)
				_instance = FindObjectOfType<HexBoard>();
			return _instance;
		}
	}

	private void Awake()
	{
		// A board already found through Instance is kept rather than replaced.
		if (_instance == null)
			_instance = this;
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	private void OnGameShutdown()
	{
		UnselectHex();
		ClearHighlights();
		HideDestinationHex();
	}

	/// <summary>
	/// Collects every hex of the scene; a scene without a board gets one.
	/// </summary>
	public static void InitializeBoard()
	{
		HexBoard board = Instance;
		if (board == null)
			board = new GameObject("HexBoard").AddComponent<HexBoard>();

		board._hexes.Clear();
		// Only hexes present now are collected; a hex added later is not reset by ClearHighlights.
		board._hexes.AddRange(FindObjectsOfType<HexController>());
		board._selectedHex = null;

		ClearHighlights();
		HideDestinationHex();
	}

	/// <summary>
	/// A null hex unselects.
	/// </summary>
	public static void SelectHex(HexController hex)
	{
		HexBoard board = Instance;
		if (board == null)
			return;

		if (board._selectedHex != null)
			board._selectedHex.SetSelected(false);

		board._selectedHex = hex;

		if (hex != null)
			hex.SetSelected(true);
	}

	public static void UnselectHex()
	{
		SelectHex(null);
	}

	public static void SetHighlight(HexController hex, HexHighlightType highlight)
	{
		if (hex != null)
			hex.SetHighlight(highlight);
	}

	public static void SetHighlights(IEnumerable<HexController> hexes, HexHighlightType highlight)
	{
		foreach (HexController hex in hexes)
			SetHighlight(hex, highlight);
	}

	public static void ClearHighlights()
	{
		HexBoard board = Instance;
		if (board == null)
			return;

		foreach (HexController hex in board._hexes)
		{
			if (hex != null)
				hex.SetHighlight(HexHighlightType.None);
		}
	}

	public static void ShowDestinationHex(HexController hex, HexDestination.DestinationType type)
	{
		HexBoard board = Instance;
		if (board == null)
			return;

		if (hex == null)
		{
			HideDestinationHex();
			return;
		}

		if (board._destination == null)
		{
			// The marker is created under the board the first time it is needed, when none is set
			// in the inspector.
			GameObject destinationObj = new GameObject("HexDestination");
			destinationObj.transform.parent = board.transform;
			board._destination = destinationObj.AddComponent<HexDestination>();
		}

		board._destination.Show(hex);
	}

	public static void HideDestinationHex()
	{
		HexBoard board = Instance;
		if (board != null && board._destination != null)
			board._destination.Hide();
	}
}
