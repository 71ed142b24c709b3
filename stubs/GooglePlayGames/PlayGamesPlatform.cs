// Stand-in for the Google Play Games plug-in: a local player (the PLAYER_NAME setting) signs in on a
// later frame; scores, achievements and saved states are kept in a file of that player's under
// Application.persistentDataPath and printed; races go to the other copy of the game (RealTime).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		private static PlayGamesPlatform instance;

		public RealTimeMultiplayer RealTime = new RealTimeMultiplayer();
		public string userName;
		public bool authenticated;
		private Dictionary<string, string> kept;

		public static PlayGamesPlatform Instance
		{
			get { if (instance == null) instance = new PlayGamesPlatform(); return instance; }
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			userName = Environment.GetEnvironmentVariable("PLAYER_NAME") ?? "Player";
			authenticated = true;
			kept = null;
			RealTime.GoOnline(userName);
			PlayGamesHelperObject.RunOnGameThread(() => {
				Console.WriteLine("[play games] signed in as " + userName);
				callback(true);
			});
		}

		public void SignOut()
		{
			authenticated = false;
			Console.WriteLine("[play games] signed out");
		}

		public void RegisterInvitationDelegate(InvitationReceivedDelegate onInvitation)
		{
			RealTime.onInvitation = onInvitation;
		}

		/// <summary>A leaderboard keeps the player's best score.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Keep("score " + board, score);
			PlayGamesHelperObject.RunOnGameThread(() => callback(true));
		}

		public void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			Keep("achievement " + achievement, (long)progress);
			PlayGamesHelperObject.RunOnGameThread(() => callback(true));
		}

		public void ShowLeaderboardUI()
		{
			Show("score ");
		}

		public void ShowAchievementsUI()
		{
			Show("achievement ");
		}

		public void UpdateState(int slot, byte[] data)
		{
			Kept()["state " + slot] = Convert.ToBase64String(data);
			Save();
			Console.WriteLine("[play games] saved game " + slot + " stored");
		}

		/// <summary>Answers on a later frame with the slot's data, or unsuccessful where none is kept.</summary>
		public void LoadState(int slot, Action<bool, byte[]> onLoaded)
		{
			string data;
			bool found = Kept().TryGetValue("state " + slot, out data);
			PlayGamesHelperObject.RunOnGameThread(() => onLoaded(found, found ? Convert.FromBase64String(data) : null));
		}

		private void Keep(string key, long value)
		{
			string old;
			if (!Kept().TryGetValue(key, out old) || long.Parse(old) < value)
			{
				Kept()[key] = value.ToString();
				Save();
			}
			Console.WriteLine("[play games] " + key + " " + value + ", kept " + Kept()[key]);
		}

		private void Show(string prefix)
		{
			Console.WriteLine("[play games] " + prefix.Trim() + "s of " + userName + ":");
			foreach (KeyValuePair<string, string> pair in Kept())
			{
				if (pair.Key.StartsWith(prefix))
				{
					Console.WriteLine("[play games]   " + pair.Key.Substring(prefix.Length) + " " + pair.Value);
				}
			}
		}

		private string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "play-games-" + userName + ".txt"); }
		}

		private Dictionary<string, string> Kept()
		{
			if (kept == null)
			{
				kept = SavedFile.Read(FilePath);
			}
			return kept;
		}

		private void Save()
		{
			SavedFile.Write(FilePath, kept);
		}
	}

	/// <summary>Runs the plug-in's answers in the game's frames, as the plug-in's helper object does.</summary>
	public class PlayGamesHelperObject : MonoBehaviour
	{
		private static ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
		private static PlayGamesHelperObject current;

		/// <summary>From any thread: the action runs in a later frame's Update.</summary>
		internal static void Post(Action action)
		{
			queue.Enqueue(action);
		}

		public static void RunOnGameThread(Action action)
		{
			queue.Enqueue(action);
			if (current == null || !Engine.objects.Contains(current.gameObject))
			{
				current = new GameObject("PlayGamesHelperObject").AddComponent<PlayGamesHelperObject>();
			}
		}

		void Update()
		{
			for (int count = queue.Count; count > 0; count--)
			{
				Action action;
				if (queue.TryDequeue(out action))
				{
					action();
				}
			}
		}
	}
}
