// Stand-in for NGUI: a text widget.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string _text = "";
	[SerializeField] int _fontSize = 16;

	public string text { get { return _text; } set { _text = value ?? ""; MarkAsChanged(); } }
	public int fontSize { get { return _fontSize; } set { _fontSize = value; MarkAsChanged(); } }
}
