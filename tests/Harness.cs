using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in this process as a new process would: every static of the game, the stand-ins
/// and the host back to its first value, a save folder and race port of its own, frames unpaced.
/// </summary>
public static class Harness
{
	public static StringWriter output;
	private static Dictionary<FieldInfo, object> first;

	/// <summary>Collections are copied, so that no launch sees another's changes.</summary>
	private static object Copy(object value)
	{
		if (value is Array)
		{
			return ((Array)value).Clone();
		}
		return value is ICollection ? Activator.CreateInstance(value.GetType(), value) : value;
	}

	public static GUIMgr Gui { get { return Engine.Find<GUIMgr>(); } }
	public static GameManager Mgr { get { return Camera.main.GetComponent<GameManager>(); } }
	public static FlappyBird Bird { get { return Mgr.myBird; } }

	public static string NewSaveDir()
	{
		return Directory.CreateTempSubdirectory("game-test-").FullName;
	}

	public static void Launch(string saveDir = null, string racePort = null, int seed = 7)
	{
		if (first == null)
		{
			first = new Dictionary<FieldInfo, object>();
			foreach (Assembly assembly in new Assembly[] { typeof(Constants).Assembly, typeof(Engine).Assembly, typeof(Game).Assembly })
			{
				foreach (Type type in assembly.GetTypes())
				{
					if (type.Name.Contains("<") || type.ContainsGenericParameters)
					{
						continue;
					}
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!field.IsLiteral && !field.IsInitOnly)
						{
							first[field] = Copy(field.GetValue(null));
						}
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in first)
		{
			field.Key.SetValue(null, Copy(field.Value));
		}
		Environment.SetEnvironmentVariable("RACE_PORT", racePort ?? FreePort());
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", saveDir ?? NewSaveDir());
		typeof(UnityEngine.Random).GetField("generator", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new System.Random(seed));
		output = new StringWriter();
		Console.SetOut(output);
		Game.paced = false;
		Game.Launch();
	}

	public static string FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
		probe.Stop();
		return port;
	}

	public static void Wait(float seconds)
	{
		Game.Run(seconds);
	}

	public static void Touch()
	{
		Engine.Touch();
		Game.Run(Engine.FRAME_TIME);
	}

	public static void Press(string handler, string button = null)
	{
		Assert.True(Game.Press(handler, button), handler + " can't be pressed");
		Game.Run(0.1f);
	}

	/// <summary>From the main menu: start, and touch past the ready screen.</summary>
	public static void StartGame()
	{
		Press("OnClickStart");
		Wait(0.2f);
		Assert.Equal(eGameState.GAME_PAUSE, Constants.gameState);
		Touch();
		Assert.Equal(eGameState.GAME_PLAY, Constants.gameState);
	}

	/// <summary>
	/// Plays as a player would: flaps whenever the bird sinks below the middle of the next opening,
	/// by more than below.
	/// </summary>
	public static void Fly(float seconds, float below = 1f)
	{
		for (int frame = 0; frame < seconds / Engine.FRAME_TIME && Constants.gameState == eGameState.GAME_PLAY; frame++)
		{
			float target = 9f;
			float nearest = float.MaxValue;
			foreach (Pipe pipe in Engine.FindAll<Pipe>())
			{
				float x = pipe.transform.position.x;
				if (pipe.isPlay && x > -4.6f && x < nearest)
				{
					nearest = x;
					target = pipe.coin.transform.position.y;
				}
			}
			foreach (Pipes pipes in Engine.FindAll<Pipes>())
			{
				float x = pipes.transform.position.x;
				if (pipes.isPlay && x > -5.1f && x < nearest)
				{
					nearest = x;
					target = (4f + pipes.topBodyTransform.localPosition.y) / 2f;
				}
			}
			if (Bird.transform.position.y < target - below)
			{
				Engine.Touch();
			}
			Game.Run(Engine.FRAME_TIME);
		}
	}

	/// <summary>Lets the bird fall to the ground and waits out the result screen.</summary>
	public static void Crash()
	{
		Wait(3f);
		Assert.Equal(eGameState.GAME_RESULT, Constants.gameState);
	}
}
