// Stand-in for NGUI: the base of every drawn widget (colour, size, anchoring).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _width = 100;
	[SerializeField] int _height = 100;
	Transform _anchorTarget;

	public Color color { get { return _color; } set { _color = value; MarkAsChanged(); } }
	public float alpha { get { return _color.a; } set { Color c = _color; c.a = value; color = c; } }
	public int width { get { return _width; } set { _width = Mathf.Max(0, value); MarkAsChanged(); } }
	public int height { get { return _height; } set { _height = Mathf.Max(0, value); MarkAsChanged(); } }
	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	// Anchors all four sides to the target: the widget takes the target's position and, if it is a widget, its size.
	public void SetAnchor(GameObject target) { _anchorTarget = target != null ? target.transform : null; }
	public void ResetAndUpdateAnchors() { UpdateAnchors(); }

	public void UpdateAnchors()
	{
		if (_anchorTarget == null)
			return;
		transform.position = _anchorTarget.position;
		UIWidget target = _anchorTarget.GetComponent<UIWidget>();
		if (target != null)
		{
			width = target.width;
			height = target.height;
		}
	}

	// Nothing is drawn here, so there is no geometry to rebuild.
	public virtual void MarkAsChanged() { }
}
