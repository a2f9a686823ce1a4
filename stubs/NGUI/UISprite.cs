// Stand-in for NGUI: a widget showing a sprite of an atlas, named by spriteName.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string _spriteName = "";

	public string spriteName { get { return _spriteName; } set { _spriteName = value ?? ""; MarkAsChanged(); } }
}
