// Stand-in for the Google Play Games real-time multiplayer service: two copies of the game on this
// machine find each other over loopback on the RACE_PORT setting (7777 if unset). The first copy
// listens, the next one connects; over that link they pair quick games, send, accept and decline
// invitations, and pass reliable in-order room messages. Every answer reaches the game's listener in a
// later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation);
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Participant
	{
		public string ParticipantId;
		public string DisplayName;

		public Participant(string participantId, string displayName)
		{
			ParticipantId = participantId;
			DisplayName = displayName;
		}
	}

	public class Invitation
	{
		public string InvitationId;
		public Participant Inviter;

		public Invitation(Participant inviter)
		{
			InvitationId = "invitation-" + inviter.ParticipantId;
			Inviter = inviter;
		}
	}

	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}
}

namespace GooglePlayGames
{
	public class RealTimeMultiplayer
	{
		internal InvitationReceivedDelegate onInvitation;
		private RealTimeMultiplayerListener listener;
		private Participant self;
		private Participant peer;
		private Invitation incoming;
		private bool quick;
		private bool peerQuick;
		private bool invited;
		private bool inRoom;
		private StreamWriter writer;
		private object sync = new object();

		internal void GoOnline(string displayName)
		{
			if (self != null)
			{
				return;
			}
			self = new Participant(Guid.NewGuid().ToString("N").Substring(0, 8), displayName);
			Thread link = new Thread(Link);
			link.IsBackground = true;
			link.Start();
		}

		public Participant GetSelf()
		{
			return self;
		}

		/// <summary>This player and, while in a room, the other one, ordered by id.</summary>
		public List<Participant> GetConnectedParticipants()
		{
			List<Participant> list = new List<Participant>();
			list.Add(self);
			if (inRoom && peer != null)
			{
				list.Add(peer);
			}
			list.Sort((a, b) => string.CompareOrdinal(a.ParticipantId, b.ParticipantId));
			return list;
		}

		public void CreateQuickGame(RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
			quick = true;
			Send("QUICK");
			if (peerQuick)
			{
				Join(true);
			}
		}

		/// <summary>Invites the other copy's player; with nobody there the room never forms.</summary>
		public void CreateWithInvitationScreen(RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
			if (peer != null)
			{
				invited = true;
				Send("INVITE");
			}
		}

		public void AcceptFromInbox(RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
			if (incoming != null)
			{
				AcceptInvitation(incoming.InvitationId, listener);
			}
		}

		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
			if (incoming != null && incoming.InvitationId == invitationId)
			{
				incoming = null;
				Send("ACCEPT");
				Join(true);
			}
			else
			{
				PlayGamesHelperObject.Post(() => listener.OnRoomConnected(false));
			}
		}

		public void DeclineInvitation(string invitationId)
		{
			if (incoming != null && incoming.InvitationId == invitationId)
			{
				incoming = null;
				Send("DECLINE");
			}
		}

		public void SendMessageToAll(byte[] data)
		{
			if (inRoom)
			{
				Send("MSG " + Convert.ToBase64String(data));
			}
		}

		public void LeaveRoom()
		{
			quick = false;
			invited = false;
			inRoom = false;
			Send("LEAVE");
		}

		/// <summary>Called by the game, answers in a later frame; on a line of the link, before the next line.</summary>
		private void Join(bool later)
		{
			quick = false;
			invited = false;
			peerQuick = false;
			inRoom = true;
			RealTimeMultiplayerListener room = listener;
			Action connected = () => {
				room.OnRoomSetupProgress(100f);
				room.OnRoomConnected(true);
			};
			if (later)
			{
				PlayGamesHelperObject.Post(connected);
			}
			else
			{
				connected();
			}
		}

		/// <summary>Runs in the game's frames, one line of the link at a time.</summary>
		private void Receive(string line)
		{
			string[] part = line.Split(new char[] { ' ' }, 3);
			if (part[0] == "HELLO")
			{
				peer = new Participant(part[1], part[2]);
			}
			else if (part[0] == "QUICK")
			{
				peerQuick = true;
				if (quick)
				{
					Join(false);
				}
			}
			else if (part[0] == "INVITE")
			{
				incoming = new Invitation(peer);
				if (onInvitation != null)
				{
					onInvitation(incoming);
				}
			}
			else if (part[0] == "ACCEPT" && invited)
			{
				Join(false);
			}
			else if (part[0] == "DECLINE" && invited)
			{
				invited = false;
				listener.OnRoomConnected(false);
			}
			else if (part[0] == "LEAVE" || part[0] == "BYE")
			{
				peerQuick = false;
				incoming = null;
				if (inRoom)
				{
					inRoom = false;
					listener.OnPeersDisconnected(new string[] { peer.ParticipantId });
				}
				if (part[0] == "BYE")
				{
					peer = null;
				}
			}
			else if (part[0] == "MSG" && inRoom)
			{
				listener.OnRealTimeMessageReceived(true, peer.ParticipantId, Convert.FromBase64String(part[1]));
			}
		}

		private void Send(string line)
		{
			lock (sync)
			{
				try
				{
					if (writer != null)
					{
						writer.WriteLine(line);
					}
				}
				catch (IOException)
				{
				}
			}
		}

		/// <summary>Connects to the other copy, or waits for it, and hands its lines to the game's frames.</summary>
		private void Link()
		{
			string setting = Environment.GetEnvironmentVariable("RACE_PORT");
			int port = setting != null ? int.Parse(setting) : 7777;
			while (true)
			{
				TcpClient client = new TcpClient();
				try
				{
					client.Connect(IPAddress.Loopback, port);
				}
				catch (SocketException)
				{
					client = null;
				}
				if (client == null)
				{
					TcpListener listening = new TcpListener(IPAddress.Loopback, port);
					try
					{
						listening.Start();
						client = listening.AcceptTcpClient();
						listening.Stop();
					}
					catch (SocketException)
					{
						Thread.Sleep(200);
						continue;
					}
				}
				Talk(client);
			}
		}

		private void Talk(TcpClient client)
		{
			StreamReader reader = new StreamReader(client.GetStream());
			lock (sync)
			{
				writer = new StreamWriter(client.GetStream());
				writer.AutoFlush = true;
			}
			Send("HELLO " + self.ParticipantId + " " + self.DisplayName);
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string received = line;
					PlayGamesHelperObject.Post(() => Receive(received));
				}
			}
			catch (IOException)
			{
			}
			lock (sync)
			{
				writer = null;
			}
			client.Close();
			PlayGamesHelperObject.Post(() => Receive("BYE"));
		}
	}
}
