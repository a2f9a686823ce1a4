public static class AIBaseLogic
{
	private static bool _isRunning;

	/// <summary>
	/// While the AI runs, an AI player's phases move on by themselves (PhaseBase).
	/// </summary>
	public static bool IsRunning
	{
		get { return _isRunning; }
	}

	public static void InitializeAI()
	{
		_isRunning = true;
	}

	public static void ShutdownAI()
	{
		_isRunning = false;
	}
}
