/// <summary>
/// Line of sight over the board. This version computes none, so it holds nothing to release.
/// </summary>
public static class LOSManager
{
	public static void Shutdown()
	{
	}
}
