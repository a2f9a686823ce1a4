using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An on-screen log: Log writes to the debug log and, when a console is in the scene, shows the
/// latest lines in its label.
/// </summary>
public class ConsoleNGUI : MonoBehaviour
{
	private const int kMaxLines = 20;

	private static readonly List<string> _lines = new List<string>();
	private static ConsoleNGUI _instance;

	public UILabel LabelLog;

	private void Awake()
	{
		_instance = this;
		Refresh();
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	public static void Log(string message)
	{
		DebugBehaviour.Log(message);

		_lines.Add(message);
		if (_lines.Count > kMaxLines)
			_lines.RemoveAt(0);

		if (_instance != null)
			_instance.Refresh();
	}

	private void Refresh()
	{
		if (LabelLog != null)
			LabelLog.text = string.Join("\n", _lines);
	}
}
