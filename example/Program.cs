using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host: starts the promo scene as the game does, then runs frames of 1/60 s of game time for the
/// commands read from standard input, on the promotion while it stays up and then on GameScene, and
/// prints what a player would see after each. End of input, quit, or the game's own Quit ends it.
/// </summary>
public static class Game
{
	/// <summary>Frames keep to the clock; tests step them at once.</summary>
	public static bool paced = true;

	/// <summary>Until the promotion gives way to GameScene.</summary>
	static bool promo;

	public static void Main()
	{
		// Each screen goes out in one write, so that a program reading it never sees half of one.
		Console.SetOut(new System.IO.StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false), 1 << 16) { AutoFlush = true });
		Launch();
		if (!promo)
		{
			Console.WriteLine(Screen());
		}
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Do(line))
			{
				break;
			}
			Console.WriteLine(Screen());
		}
	}

	public static void Launch()
	{
		promo = true;
		Scenes.Register();
		Engine.LoadScene("Promo");
		Console.WriteLine(Screen());
		Run(Engine.FRAME_TIME);
	}

	/// <summary>
	/// Runs frames for that much game time; once the promotion has loaded GameScene, a second more lets
	/// it sign in and show the main menu.
	/// </summary>
	public static void Run(float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FRAME_TIME));
		for (int i = 1; i <= frames && !Engine.quit; i++)
		{
			Engine.Frame();
			int ahead = (int)(i * Engine.FRAME_TIME * 1000 - clock.ElapsedMilliseconds);
			if (paced && ahead > 0)
			{
				Thread.Sleep(ahead);
			}
		}
		if (promo && Engine.sceneName == "GameScene")
		{
			promo = false;
			Run(1f);
		}
	}

	public static bool Do(string line)
	{
		string[] word = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
		{
			return true;
		}
		if (word[0] == "quit")
		{
			return false;
		}
		if (word[0] == "touch")
		{
			Engine.Touch();
			Run(Engine.FRAME_TIME);
		}
		else if (word[0] == "wait" && word.Length > 1)
		{
			Run(float.Parse(word[1], CultureInfo.InvariantCulture));
		}
		else if (word[0] == "drag" && word.Length > 1)
		{
			UIScrollBar slider = Engine.Find<UIScrollBar>();
			Done(slider != null && slider.Drag(float.Parse(word[1], CultureInfo.InvariantCulture)), "the level slider");
		}
		else if (word[0] == "press" && word.Length > 1)
		{
			Done(Press(word[1], word.Length > 2 ? word[2] : null), word[1]);
		}
		else
		{
			Console.WriteLine("commands: touch | wait SECONDS | drag 0..1 | press HANDLER [BUTTON] | quit");
		}
		return true;
	}

	/// <summary>Presses the first button on screen that sends handler (and is named button, if given).</summary>
	public static bool Press(string handler, string button)
	{
		foreach (UIButton b in Engine.FindAll<UIButton>())
		{
			if (b.functionName == handler && (button == null || b.name == button) && b.Press())
			{
				return true;
			}
		}
		return false;
	}

	static void Done(bool touched, string what)
	{
		if (touched)
		{
			Run(0.1f);
		}
		else
		{
			Console.WriteLine("(" + what + " is not on screen or can't be touched now)");
		}
	}

	public static string Screen()
	{
		if (Engine.sceneName != "GameScene")
		{
			return "[promo] full-screen promotion: buttons OnClickClose, OnClickAd";
		}
		GUIMgr gui = Engine.Find<GUIMgr>();
		GameManager gm = Camera.main.GetComponent<GameManager>();
		StringBuilder s = new StringBuilder();
		s.Append("state " + Constants.gameState + "  menu " + Constants.currentMenu + "  popup " + Constants.currentPopup);
		if (gui.popupWait.activeInHierarchy)
		{
			s.Append(" \"" + gui.popupWait.GetComponentInChildren<UILabel>().text + "\"");
		}
		s.Append("\n  shown:");
		foreach (Transform part in gui.transform.GetComponentsInChildren<Transform>())
		{
			if (part.parent == gui.transform && part.gameObject.activeSelf && part.GetComponent<ScoreMgr>() == null)
			{
				s.Append(" " + part.name + (part.GetComponent<UISprite>() != null ? "(" + part.GetComponent<UISprite>().spriteName + ")" : ""));
			}
		}
		foreach (UILabel label in gui.popupRoom.GetComponentsInChildren<UILabel>())
		{
			s.Append(" [" + label.text + "]");
		}
		if (gui.popupRoom.gameObject.activeSelf)
		{
			s.Append(" room bird " + gui.uiBird.birdSprite.spriteName);
		}
		if (gui.resultMultiMenu.gameObject.activeSelf)
		{
			s.Append(" title " + gui.resultMultiMenu.title.spriteName);
			foreach (UILabel label in gui.resultMultiMenu.GetComponentsInChildren<UILabel>())
			{
				s.Append(" [" + label.text + "]");
			}
		}
		bool music = gm.backgroundSound_0.isPlaying || gm.backgroundSound_1.isPlaying;
		s.Append("\n  level " + Constants.gameLevel + " (slider " + gui.scrollButton.scrollValue.ToString("F2", CultureInfo.InvariantCulture)
			+ " " + gui.scrollButton.foreground.spriteName + ")  sound " + gui.soundOnOffButton.spriteName + "  music " + (music ? "on" : "off")
			+ "  banner " + (AdMobPlugin.bannerShown ? "on" : "off"));
		s.Append("\n  score " + Shown(gm.scoreManager) + "  coins " + Shown(gm.coinScoreManager) + "  result score " + Shown(gm.resultScoreManager)
			+ "  best " + Shown(gm.bestScoreManager) + (gm.bestScoreManager.GetComponent<NewImage>().newImage.activeInHierarchy ? " NEW" : "")
			+ "  round coins " + Shown(gm.resultCoinScoreManager));
		s.Append("\n  " + Bird("bird", gm.myBird));
		if (gm.atherBird.gameObject.activeSelf)
		{
			s.Append("\n  " + Bird("other bird", gm.atherBird));
		}
		if (Constants.gameState == eGameState.GAME_PLAY)
		{
			s.Append("\n  ahead: " + Ahead(gm.myBird));
		}
		return s.ToString();
	}

	/// <summary>
	/// The pipes and big pipes in play that the bird has not passed, by x, each with the opening between
	/// the tops and bottoms of its two colliders; then the coin-rush coins still to take.
	/// </summary>
	static string Ahead(FlappyBird bird)
	{
		Collider body = bird.GetComponent<Collider>();
		float passed = bird.transform.position.x + body.center.x - body.size.x / 2f;
		List<KeyValuePair<float, string>> ahead = new List<KeyValuePair<float, string>>();
		foreach (Pipe pipe in Engine.FindAll<Pipe>())
		{
			Opening(ahead, pipe.isPlay, "pipe", pipe.topTransform, pipe.bottomTransform, passed);
		}
		foreach (Pipes pipes in Engine.FindAll<Pipes>())
		{
			Opening(ahead, pipes.isPlay, "big pipe", pipes.bottomBodyTransform, pipes.topBodyTransform, passed);
		}
		ahead.Sort((a, b) => a.Key.CompareTo(b.Key));
		List<string> seen = ahead.ConvertAll(one => one.Value);
		int coins = 0;
		float left = float.MaxValue, right = float.MinValue, low = float.MaxValue, high = float.MinValue;
		foreach (CoinRush rush in Engine.FindAll<CoinRush>())
		{
			foreach (Coin coin in rush.GetComponentsInChildren<Coin>())
			{
				Vector3 at = coin.transform.position;
				if (at.x >= passed)
				{
					coins++;
					left = Math.Min(left, at.x);
					right = Math.Max(right, at.x);
					low = Math.Min(low, at.y);
					high = Math.Max(high, at.y);
				}
			}
		}
		if (coins > 0)
		{
			seen.Add("coin rush " + coins + " coins x " + F(left) + ".." + F(right) + " y " + F(low) + ".." + F(high));
		}
		return seen.Count > 0 ? string.Join("  ", seen) : "-";
	}

	static void Opening(List<KeyValuePair<float, string>> ahead, bool isPlay, string what, Transform lower, Transform upper, float passed)
	{
		Collider under = lower.GetComponent<Collider>();
		Collider over = upper.GetComponent<Collider>();
		float x = lower.position.x + under.center.x;
		if (isPlay && x + under.size.x / 2f >= passed)
		{
			ahead.Add(new KeyValuePair<float, string>(x, what + " x " + F(x) + " opening " + F(lower.position.y + under.center.y + under.size.y / 2f)
				+ ".." + F(upper.position.y + over.center.y - over.size.y / 2f)));
		}
	}

	static string F(float value)
	{
		return value.ToString("F2", CultureInfo.InvariantCulture);
	}

	/// <summary>A score display's number, or - while it is hidden.</summary>
	public static string Shown(GameObject display)
	{
		UILabel label = display.GetComponent<ScoreMgr>().scoreLabel;
		return label.gameObject.activeInHierarchy ? label.text : "-";
	}

	static string Bird(string what, FlappyBird bird)
	{
		string model = "-";
		string texture = "-";
		string effect = "-";
		for (int i = 0; i < bird.birdModel.Length; i++)
		{
			if (bird.birdModel[i].activeSelf)
			{
				model = i.ToString();
				Texture shown = bird.birdModel[i].renderer.material.mainTexture;
				texture = shown != null ? shown.name : "-";
			}
		}
		foreach (GameObject e in bird.birdEffect.effectList)
		{
			effect = e.activeSelf ? e.name : effect;
		}
		return what + " skin " + bird.currentBirdSkin + " " + Constants.getBirdSpriteName(bird.currentBirdSkin) + " model " + model
			+ " texture " + texture + " effect " + effect + " " + bird.currentBirdState + " y "
			+ bird.transform.position.y.ToString("F2", CultureInfo.InvariantCulture);
	}
}
