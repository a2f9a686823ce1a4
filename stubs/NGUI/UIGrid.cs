// Stand-in for NGUI: lays out its active children in cells, row by row.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf)
				continue;
			// Always fills rows; NGUI's grid also offers a vertical arrangement.
			int along = maxPerLine > 0 ? index % maxPerLine : index;
			int line = maxPerLine > 0 ? index / maxPerLine : 0;
			float z = child.localPosition.z;
			child.localPosition = new Vector3(along * cellWidth, -line * cellHeight, z);
			index++;
		}
	}
}
