// Stand-in for NGUI: a panel grouping widgets, with its alpha and its size (the screen's unless set).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	[SerializeField] float _width;
	[SerializeField] float _height;

	public float width { get { return _width > 0f ? _width : Screen.width; } set { _width = value; } }
	public float height { get { return _height > 0f ? _height : Screen.height; } set { _height = value; } }
}
