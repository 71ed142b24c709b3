using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>A copy of the game started as a player starts it, driven through its standard input.</summary>
public sealed class Copy : IDisposable
{
	private Process process;
	private List<string> lines = new List<string>();

	public Copy(string name, string port)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\"");
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		// Each copy gets its own save folder so prefs never mix; the shared RACE_PORT lets the
		// copies find each other.
		start.Environment["GAME_SAVE_DIR"] = Harness.NewSaveDir();
		start.Environment["PLAYER_NAME"] = name;
		start.Environment["RACE_PORT"] = port;
		process = Process.Start(start);
		// Lines arrive on another thread, hence the lock; Until skips the null that ends the
		// stream.
		process.OutputDataReceived += (sender, e) => { lock (lines) { lines.Add(e.Data); } };
		process.BeginOutputReadLine();
		// Closes the promotion where it stayed up; where it closed at once, the button is gone.
		process.StandardInput.WriteLine("press OnClickClose");
		// The echo marks where the press's answer starts, so the state line found next belongs to
		// it and not to an earlier screen.
		Until("> press OnClickClose", 30f);
		int pressed;
		lock (lines)
		{
			pressed = lines.IndexOf("> press OnClickClose");
		}
		Until("state ", 30f, pressed);
	}

	public string SaveDir { get { return process.StartInfo.Environment["GAME_SAVE_DIR"]; } }

	/// <summary>Types a command and answers the screen printed after it.</summary>
	public string Do(string command)
	{
		int from;
		lock (lines)
		{
			// Counted before writing, so the answer holds only lines printed after the command.
			from = lines.Count;
		}
		process.StandardInput.WriteLine(command);
		return Until("state ", 30f, from);
	}

	/// <summary>Waits a second at a time until the screen shows text.</summary>
	public string WaitFor(string text, int seconds)
	{
		string screen = "";
		for (int i = 0; i < seconds && !screen.Contains(text); i++)
		{
			screen = Do("wait 1");
		}
		Assert.True(screen.Contains(text), "no \"" + text + "\" on the screen:\n" + string.Join("\n", lines.GetRange(Math.Max(0, lines.Count - 40), Math.Min(40, lines.Count))));
		return screen;
	}

	/// <summary>
	/// Waits up to seconds for a line starting with text at or after from, then returns all lines
	/// from there.
	/// </summary>
	private string Until(string text, float seconds, int from = 0)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds)
		{
			lock (lines)
			{
				int at = lines.FindIndex(from, l => l != null && l.StartsWith(text));
				if (at >= 0)
				{
					// The lines of the screen that follow its state line get this pause to arrive.
					Thread.Sleep(50);
					return string.Join("\n", lines.GetRange(from, lines.Count - from));
				}
			}
			Thread.Sleep(20);
		}
		throw new TimeoutException("no \"" + text + "\" from the game");
	}

	public void Dispose()
	{
		process.StandardInput.Close();
		// A copy still running 5 s after its input closes is killed.
		if (!process.WaitForExit(5000))
		{
			process.Kill();
		}
	}
}

public class RaceTests
{
	/// <summary>
	/// Both copies run by turns, a command and 0.3 s each, until both screens show text; each step
	/// of the first copy starts with command.
	/// </summary>
	static string Both(Copy first, Copy second, string text, string command)
	{
		string screen = "";
		string other = "";
		for (int i = 0; i < 40; i++)
		{
			first.Do(command);
			screen = first.Do("wait 0.3");
			other = second.Do("wait 0.3");
			if (other.Contains(text) && screen.Contains(text))
			{
				return screen;
			}
		}
		throw new TimeoutException("no \"" + text + "\" on both screens:\n" + screen + "\n" + other);
	}

	[Fact]
	public void TwoCopiesJoinRaceRematchAndLeave()
	{
		string port = Harness.FreePort();
		using (Copy ann = new Copy("Ann", port))
		using (Copy bob = new Copy("Bob", port))
		{
			ann.Do("press OnClickLobby");
			Assert.Contains("Waiting for New Challanger", ann.Do("press OnClick_Lobby_QuickStart"));
			bob.Do("press OnClickLobby");
			bob.Do("press OnClick_Lobby_QuickStart");
			string room = Both(ann, bob, "POPUP_NTF_ROOM_GAME", "wait 0.5");
			Assert.Contains("[Ann  win 0  coin 0]", room);
			Assert.Contains("[Bob  win 0  coin 0]", room);

			Assert.Contains("room bird Icon_Bluebird", bob.Do("press OnClick_Lobby_Right"));
			ann.Do("press OnClick_Room_Start");
			bob.Do("press OnClick_Room_Start");
			Assert.Contains("other bird skin 1 Icon_Bluebird", Both(ann, bob, "PlayCount(Ready)", "wait 0.5"));
			ann.Do("touch");
			bob.Do("touch");
			Both(bob, ann, "GAME_PLAY", "touch");
			bob.Do("wait 0.2");
			bob.Do("touch");
			// Only Ann flaps, so Bob falls and Ann wins.
			Assert.Contains("[Bob  win 0]", Both(ann, bob, "[Ann  win 1]", "touch"));
			Assert.Contains("title multi_win", ann.Do("wait 0.1"));
			Assert.Contains("title multi_lose", bob.Do("wait 0.1"));
			Assert.Contains("winCount=1", File.ReadAllText(Path.Combine(ann.SaveDir, "prefs.txt")));

			ann.Do("wait 1");
			bob.Do("wait 1");
			ann.Do("press OnClick_Multi_Start");
			bob.Do("press OnClick_Multi_Start");
			Both(ann, bob, "PlayCount(Ready)", "wait 0.5");
			ann.Do("touch");
			bob.Do("touch");
			Both(ann, bob, "GAME_PLAY", "touch");
			Assert.Contains("MENU_MAIN", ann.Do("press OnClickStop"));
			Assert.Contains("\"Player left the room.\"", bob.WaitFor("POPUP_NTF_LEAVEROOM", 5));
		}
	}

	/// <summary>
	/// Flaps a copy's bird, as Harness.Fly does, to keep it over the next opening on its screen, so
	/// that it hits that pipe and leaves the pipe's coin alone.
	/// </summary>
	static void FlyOver(Copy copy)
	{
		string[] screen = copy.Do("wait 0.1").Split('\n');
		string bird = Array.Find(screen, l => l.StartsWith("  bird "));
		string ahead = Array.Find(screen, l => l.StartsWith("  ahead: ")) ?? "";
		// With no opening ahead, the bird is held at height 9.
		float target = 9f;
		int at = ahead.IndexOf("..");
		if (at >= 0)
		{
			// Two above the opening's top, so the bird meets the upper pipe and never reaches the
			// coin.
			target = float.Parse(ahead.Substring(at + 2).Split(' ')[0], CultureInfo.InvariantCulture) + 2f;
		}
		if (float.Parse(bird.Substring(bird.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture) < target)
		{
			copy.Do("touch");
		}
	}

	[Fact]
	public void TheWinnerOfARaceKeepsItsCoinsTwice()
	{
		string port = Harness.FreePort();
		using (Copy bob = new Copy("Bob", port))
		{
			// This game runs in the test process and shares the copy's port.
			Harness.Launch(null, port);
			Game.paced = true;
			Harness.Press("OnClickLobby");
			Harness.Press("OnClick_Lobby_QuickStart");
			bob.Do("press OnClickLobby");
			bob.Do("press OnClick_Lobby_QuickStart");
			for (int i = 0; i < 20 && !bob.Do("wait 0.3").Contains("POPUP_NTF_ROOM_GAME"); i++)
			{
				Harness.Wait(0.3f);
			}
			Harness.Wait(0.3f);
			Harness.Press("OnClick_Room_Start");
			bob.Do("press OnClick_Room_Start");
			Harness.Wait(0.3f);
			bob.Do("wait 0.3");
			Harness.Touch();
			bob.Do("touch");
			for (int i = 0; i < 20 && Constants.gameState != eGameState.GAME_PLAY; i++)
			{
				Harness.Wait(0.3f);
				bob.Do("wait 0.3");
			}
			// Bob hits the first pipe; this player flies through it and takes its coin.
			for (int i = 0; i < 50 && Constants.coinCount == 0; i++)
			{
				Harness.Fly(0.1f, 1.5f);
				FlyOver(bob);
			}
			int taken = Constants.coinCount;
			Assert.True(taken > 0);
			// This player keeps flying until the race's result.
			for (int i = 0; i < 100 && Constants.gameState != eGameState.GAME_RESULT; i++)
			{
				Harness.Fly(0.1f);
				bob.Do("wait 0.1");
			}
			Harness.Wait(0.5f);
			Assert.True(Harness.Gui.resultMultiMenu.getWin());
			// A won race doubles the coins taken: 3 taken ends as 6, both shown and saved.
			Assert.Equal(2 * taken, Constants.coinCount);
			Assert.Equal((2 * taken).ToString(), Game.Shown(Harness.Mgr.coinScoreManager));
			Assert.Equal(2 * taken, PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_COIN_KEY, 0));
		}
	}
}

public class RoomTests
{
	static string Popup()
	{
		return Harness.Gui.popupWait.GetComponentInChildren<UILabel>().text;
	}

	[Fact]
	public void WithNoOpponentTheQuickStartTimesOut()
	{
		Harness.Launch();
		Harness.Press("OnClickLobby");
		Harness.Press("OnClick_Lobby_QuickStart");
		// Still waiting after 9 s and failed by 10.5 s, so the quick start gives up between the
		// two.
		Harness.Wait(9f);
		Assert.Equal(ePopupMenu.POPUP_NTF_1ON1_WAITTING, Constants.currentPopup);
		Harness.Wait(1.5f);
		Assert.Equal("Connect Fail. Plz Try Again!", Popup());
		Harness.Press("OnClick_Wait_Confirm");
		Assert.Equal(ePopupMenu.POPUP_NONE, Constants.currentPopup);
		Assert.Equal(eGameType.GAME_SINGLE, Constants.gameType);
	}

	[Fact]
	public void InvitationsAreDeclinedAcceptedOrTakenFromTheInbox()
	{
		string port = Harness.FreePort();
		using (Copy bob = new Copy("Bob", port))
		{
			// This game is given no name, and the copy sees it as Player.
			Harness.Launch(null, port);
			Game.paced = true;
			Harness.Press("OnClickLobby");
			Harness.Press("OnClick_Lobby_Invite");
			Assert.Equal("Waiting for Friend", Popup());
			bob.WaitFor("\"Player is challenging you to a race!", 5);
			bob.Do("press OnClick_Wait_Cancel");
			Harness.Wait(0.5f);
			Assert.Equal("Connect Fail. Plz Try Again!", Popup());
			Harness.Press("OnClick_Wait_Confirm");

			Harness.Press("OnClickLobby");
			Harness.Press("OnClick_Lobby_Invite");
			bob.WaitFor("is challenging you", 5);
			bob.Do("press OnClick_Wait_Confirm");
			Harness.Wait(0.5f);
			Assert.Equal(ePopupMenu.POPUP_NTF_ROOM_GAME, Constants.currentPopup);
			Assert.Contains("[Player  win 0  coin 0]", bob.WaitFor("POPUP_NTF_ROOM_GAME", 3));
			Harness.Press("OnClick_Room_Close");
			bob.WaitFor("Player left the room.", 3);
			bob.Do("press OnClick_Wait_Confirm");

			bob.Do("press OnClickLobby");
			Harness.Press("OnClickLobby");
			Harness.Press("OnClick_Lobby_Invite");
			// Bob stays in the lobby, so the invitation waits in his inbox.
			Assert.Contains("POPUP_LOBBY", bob.Do("wait 1"));
			bob.Do("press OnClick_Lobby_InBox");
			Harness.Wait(0.5f);
			Assert.Equal(ePopupMenu.POPUP_NTF_ROOM_GAME, Constants.currentPopup);
		}
	}

	[Fact]
	public void TheHostsMapAndAFlapSurviveTheirStrings()
	{
		Constants.MakeMap();
		string map = Constants.multiPlayMap;
		Assert.Equal(34, map.Split('.').Length - 1);
		Constants.isHost = true;
		// Taking a map clears isHost even where it was set.
		Constants.setupMap(map);
		Assert.False(Constants.isHost);
		// Seven ids, five times each: 35 entries in all.
		for (int id = 0; id < 7; id++)
		{
			Assert.Equal(5, Constants.mapList.FindAll(m => m == id).Count);
		}

		PlayerGameInfo sent = new PlayerGameInfo();
		sent.Id = "p1";
		sent.name = "Ann";
		sent.point = 3;
		sent.live = false;
		sent.touchGameTime = 1.5f;
		sent.currentY = 7.25f;
		PlayerGameInfo got = new PlayerGameInfo();
		got.ToInfoClass(eMessage.MSG_GAME_INFO + "|" + sent.ToInfoString());
		Assert.Equal("p1|Ann|3|False|1.5|7.25|0", got.ToInfoString());

		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// Written with German decimal commas and read as US English, so the message format
			// must not follow the culture, or "1,5" would read back as 15.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			string german = sent.ToInfoString();
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			got.ToInfoClass(eMessage.MSG_GAME_INFO + "|" + german);
		}
		finally
		{
			// Restored so later tests on this thread keep their culture.
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal(1.5f, got.touchGameTime);
		Assert.Equal(7.25f, got.currentY);
	}
}
