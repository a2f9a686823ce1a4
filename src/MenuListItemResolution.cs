/*
 * Resolution list entry whose label reads width and height, e.g. "1920 x 1080".
 */
using UnityEngine;

public class MenuListItemResolution : MenuListItem<Resolution> {
	
	protected override string GetLabelString ()
	{
		return GetResolutionString(_model);
	}
	
	public static string GetResolutionString(Resolution resolution)
	{
		return resolution.width + " x " + resolution.height;
	}
}
