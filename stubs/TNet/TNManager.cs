// Stand-in for TNet: the client's connection; messages go to the other players by function name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TNet
{
	public static class TNManager
	{
		static readonly Dictionary<string, Action<Player, object[]>> _handlers = new Dictionary<string, Action<Player, object[]>>();

		public static bool isConnected { get; internal set; }
		public static bool isInChannel { get; internal set; }
		public static Player player { get; internal set; }
		public static int playerID { get { return player != null ? player.id : 0; } }
		// The other players in the channel (not the local one).
		public static List<Player> players { get; } = new List<Player>();

		// Leaves quietly: OnNetworkDisconnect is sent only when the connection is lost (TNServerStandIn.Drop).
		public static void Disconnect()
		{
			isConnected = false;
			isInChannel = false;
			players.Clear();
		}

		// A handler gets the sender and the arguments of each message of that name from another player.
		public static void AddHandler(string function, Action<Player, object[]> handler)
		{
			Action<Player, object[]> current;
			_handlers.TryGetValue(function, out current);
			_handlers[function] = current + handler;
		}

		public static void RemoveHandler(string function, Action<Player, object[]> handler)
		{
			Action<Player, object[]> current;
			if (!_handlers.TryGetValue(function, out current))
				return;
			current -= handler;
			if (current == null)
				_handlers.Remove(function);
			else
				_handlers[function] = current;
		}

		// Sends the message to the other players in the channel.
		public static void Send(string function, params object[] args)
		{
			if (!isInChannel)
			{
				Debug.LogWarning("TNManager: not in a channel, " + function + " is not sent");
				return;
			}
			TNServerStandIn.Sent.Add(new TNServerStandIn.Message(player, function, args ?? new object[0]));
		}

		internal static void Receive(Player sender, string function, object[] args)
		{
			Action<Player, object[]> handler;
			if (_handlers.TryGetValue(function, out handler))
				handler(sender, args ?? new object[0]);
			else
				Debug.LogWarning("TNManager: no handler for " + function);
		}
	}
}
