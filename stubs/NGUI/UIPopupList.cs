// Stand-in for NGUI: a drop-down list of items, each with its data; value is the selected item.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public string value;
}
