// The host's part: what a player's clicks and keys do, and what a screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	private const int kLoadFrames = 200;
	private const int kPlayFrames = 40000;

	/// <summary>Resets the engine and loads the start scene.</summary>
	public static void Start()
	{
		FrameDriver.Reset();
		Scenes.RegisterAll();
		Application.LoadLevel(Scenes.kStart);
		FrameDriver.Run(kLoadFrames);
	}

	/// <summary>A step: "Type.Method", "key:Name", "frames:N" or "play".</summary>
	public static bool RunStep(string step)
	{
		if (step == "play")
			return Play();
		if (step.StartsWith("frames:"))
		{
			FrameDriver.Run(int.Parse(step.Substring(7)));
			return true;
		}
		if (step.StartsWith("key:"))
		{
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), step.Substring(4));
			Input.PressKey(key);
			FrameDriver.Step();
			Input.ReleaseKey(key);
			FrameDriver.Run(kLoadFrames);
			return true;
		}
		int dot = step.LastIndexOf('.');
		if (dot <= 0 || !Send(step.Substring(0, dot), step.Substring(dot + 1)))
			return false;
		FrameDriver.Run(kLoadFrames);
		return true;
	}

	/// <summary>Sends a message to the active object holding a component of that type, as an NGUI button wired to it does.</summary>
	public static bool Send(string typeName, string method)
	{
		Type type = typeof(GameController).Assembly.GetType(typeName);
		if (type == null)
			return false;
		Component target = UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
		if (target == null)
			return false;
		target.gameObject.SendMessage(method, SendMessageOptions.RequireReceiver);
		return true;
	}

	/// <summary>Taps the phase-advance button until the match shows its result.</summary>
	public static bool Play()
	{
		return FrameDriver.RunUntil(() =>
		{
			if (GameUIManager.Instance != null && GameUIManager.Instance.DialogResult.gameObject.activeInHierarchy)
				return true;
			if (Time.frameCount % 10 == 0)
				Send("GameUIPhaseArea", "OnPhaseAdvanceTapped");
			return false;
		}, kPlayFrames);
	}

	public static string DescribeScreen(string step)
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("== " + step + " -> scene " + Application.loadedLevelName);
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>().Where(p => p.gameObject.activeInHierarchy))
			text.AppendLine("panel: " + panel.name);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l.text)))
			text.AppendLine("label " + label.name + ": " + label.text);
		GameController game = GameController.Instance;
		if (game != null && game.CurrentPlayer != null)
			text.AppendLine("phase: " + (game.CurrentPhase == null ? "none" : game.CurrentPhase.GetType().Name) + ", player: " + game.CurrentPlayer.Data.PlayerName);
		return text.ToString().TrimEnd();
	}
}
