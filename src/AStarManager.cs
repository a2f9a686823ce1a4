/// <summary>
/// Path finding over the board. This version finds no paths, so it holds nothing to release.
/// </summary>
public static class AStarManager
{
	public static void Shutdown()
	{
	}
}
