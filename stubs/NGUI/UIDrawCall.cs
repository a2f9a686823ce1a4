// Stand-in for NGUI: the draw calls that render the widgets; nothing is rendered here, so there are none to release.
public class UIDrawCall
{
	public static void ReleaseInactive() { }
	public static void ReleaseAll() { }
}
