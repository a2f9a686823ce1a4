// Stand-in for NGUI: stacks its active children top to bottom, each taking its widget's height.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public bool hideInactive = true;

	public void Reposition()
	{
		float y = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf)
				continue;
			UIWidget widget = child.GetComponent<UIWidget>();
			child.localPosition = new Vector3(0f, y, child.localPosition.z);
			y -= widget != null ? widget.height : 0;
		}
	}
}
