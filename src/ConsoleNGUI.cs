using UnityEngine;

/// <summary>
/// An on-screen log; Log writes to the debug log.
/// </summary>
public class ConsoleNGUI : MonoBehaviour
{
	public static void Log(string message)
	{
		DebugBehaviour.Log(message);
	}
}
