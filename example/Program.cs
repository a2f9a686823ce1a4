// The host's part: builds the scenes in code (Scenes) and plays the steps given on the command line
// (Host), printing what a screen would show after each.
using System;

public static class Program
{
	private static readonly string[] kDefaultSteps =
	{
		"Demo_Start.ShowPickPanel", "Demo_Start.OnMission2A", "play", "GameUIResultDialog.OnReturnMainMenu"
	};

	public static int Main(string[] args)
	{
		Host.Start();
		Console.WriteLine(Host.DescribeScreen("start"));

		foreach (string step in (args.Length > 0 ? args : kDefaultSteps))
		{
			if (!Host.RunStep(step))
			{
				Console.WriteLine("step failed: " + step);
				return 1;
			}
			Console.WriteLine(Host.DescribeScreen(step));
		}
		return 0;
	}
}
