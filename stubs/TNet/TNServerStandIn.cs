// Stand-in for TNet's server and the other players (not part of the TNet client), driven by the host or a test.
using System.Collections.Generic;
using UnityEngine;

namespace TNet
{
	// Stand-in only: the whole class.
	public static class TNServerStandIn
	{
		public class Message
		{
			public readonly Player from;
			public readonly string function;
			public readonly object[] args;

			public Message(Player from, string function, object[] args)
			{
				this.from = from;
				this.function = function;
				this.args = args;
			}
		}

		static int _nextPlayerId = 2;

		// Stand-in only: the messages the local player sent to the others (TNManager.Send), oldest first.
		public static readonly List<Message> Sent = new List<Message>();

		// Connects the local player (id 1) and puts it in a channel.
		public static void Connect(string localName)
		{
			TNManager.player = new Player(1, localName);
			TNManager.isConnected = true;
			TNManager.isInChannel = true;
			TNManager.players.Clear();
			_nextPlayerId = 2;
		}

		public static Player JoinPlayer(string name)
		{
			Player p = new Player(_nextPlayerId++, name);
			TNManager.players.Add(p);
			return p;
		}

		// Delivers a message from that player to the handlers registered through TNManager.
		public static void SendFrom(Player p, string function, params object[] args)
		{
			if (!TNManager.isInChannel)
			{
				Debug.LogWarning("TNServerStandIn: not connected, " + function + " is dropped");
				return;
			}
			TNManager.Receive(p, function, args);
		}

		public static void Leave(Player p)
		{
			if (!TNManager.players.Remove(p))
				return;
			Broadcast("OnNetworkPlayerLeave", p);
		}

		// The connection is lost.
		public static void Drop()
		{
			TNManager.Disconnect();
			Broadcast("OnNetworkDisconnect", null);
		}

		// Disconnects quietly and forgets the players and the sent messages; handlers stay with the objects that added them.
		public static void Reset()
		{
			TNManager.Disconnect();
			TNManager.player = null;
			Sent.Clear();
			_nextPlayerId = 2;
		}

		static void Broadcast(string message, object arg)
		{
			foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			{
				if (arg == null)
					go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
				else
					go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
