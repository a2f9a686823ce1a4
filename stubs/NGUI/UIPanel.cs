// Stand-in for NGUI: a panel grouping widgets, with its alpha and its width (the screen's unless set).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	[SerializeField] float _width;

	public float width { get { return _width > 0f ? _width : Screen.width; } set { _width = value; } }
}
