using TNet;
using UnityEngine;

/// <summary>
/// The game's view of its TNet connection.
/// </summary>
public static class NetworkController
{
	public static bool IsConnected
	{
		get { return TNManager.isConnected; }
	}

	/// <summary>
	/// Connected and in a game channel with the other players.
	/// </summary>
	public static bool IsNetGameConnected
	{
		get { return TNManager.isConnected && TNManager.isInChannel; }
	}

	public static int PlayerId
	{
		get { return TNManager.playerID; }
	}

	/// <summary>
	/// Screen.sleepTimeout: -1 never sleeps (during a net game), -2 is the system setting.
	/// </summary>
	public static int ScreenTimeout
	{
		get { return Screen.sleepTimeout; }
		set { Screen.sleepTimeout = value; }
	}

	public static void Disconnect()
	{
		if (TNManager.isConnected)
			TNManager.Disconnect();
	}
}
