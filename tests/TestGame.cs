using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the example does, from a fresh data folder and fresh statics.</summary>
public static class TestGame
{
	public static readonly string kDataPath = Path.Combine(Path.GetTempPath(), "GameTests");

	public static void Start()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", kDataPath);
		if (Directory.Exists(kDataPath))
			Directory.Delete(kDataPath, true);
		IAPController.UnlockedDLC1 = false;
		MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.Intro;
		GoogleIAB.ResetForTest();
		TNet.TNServerStandIn.Reset();
		Host.Start();
	}

	/// <summary>Starts a single mission from the start menu and waits for its deployment.</summary>
	public static GameController StartMission(string demoStartButton)
	{
		Start();
		Step("Demo_Start." + demoStartButton);
		WaitForPhase<PhaseDeployment>();
		return GameController.Instance;
	}

	public static void Step(string step)
	{
		Assert.True(Host.RunStep(step), step);
	}

	public static void WaitForPhase<T>() where T : PhaseBase
	{
		Assert.True(FrameDriver.RunUntil(() => GameController.Instance != null && GameController.Instance.CurrentPhase is T, 2000), typeof(T).Name);
	}

	/// <summary>Taps the advance button until the phase is T.</summary>
	public static void TapUntilPhase<T>() where T : PhaseBase
	{
		Assert.True(FrameDriver.RunUntil(() =>
		{
			if (GameController.Instance.CurrentPhase is T)
				return true;
			if (Time.frameCount % 10 == 0)
				Host.Send("GameUIPhaseArea", "OnPhaseAdvanceTapped");
			return false;
		}, 4000), typeof(T).Name);
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public static GameObject Named(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>The completed missions that the campaign's slot file holds.</summary>
	public static string[] SavedCompletedMissions()
	{
		return XElement.Load(CampaignData.GetSlotPathForSlotName("Slot1")).Element("CompletedMissions").Elements("Mission").Select(mission => mission.Value).ToArray();
	}

	public static bool Shows(string objectName)
	{
		GameObject go = GameObject.Find(objectName);
		return go != null && go.activeInHierarchy;
	}
}
