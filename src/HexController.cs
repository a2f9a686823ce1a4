/*
 * Holds a hex's data and highlight state. SetHighlight only records the value, and selecting a hex
 * selects the unit standing on it, if there is one.
 */
using UnityEngine;

public class HexController : MonoBehaviour
{
	[SerializeField]
	private HexData _data = new HexData();

	[SerializeField]
	private HexBoard.HexHighlightType _highlight = HexBoard.HexHighlightType.None;

	public HexData Data
	{
		get { return _data; }
	}

	public HexBoard.HexHighlightType Highlight
	{
		get { return _highlight; }
	}

	public void SetHighlight(HexBoard.HexHighlightType highlight)
	{
		_highlight = highlight;
	}

	public void SetSelected(bool isSelected)
	{
		if (_data.CurrentUnit != null)
			_data.CurrentUnit.SetUnitSelected(isSelected);
	}
}
