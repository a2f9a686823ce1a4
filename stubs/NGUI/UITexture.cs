// Stand-in for NGUI: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture _mainTexture;

	public Texture mainTexture { get { return _mainTexture; } set { _mainTexture = value; MarkAsChanged(); } }
}
