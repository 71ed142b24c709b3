using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host: starts the promo scene as the game does, lets it close itself into GameScene, then runs
/// frames of 1/60 s of game time for the commands read from standard input and prints what a player
/// would see after each. End of input, quit, or the game's own Quit ends it.
/// </summary>
public static class Game
{
	/// <summary>Frames keep to the clock; tests step them at once.</summary>
	public static bool paced = true;

	public static void Main()
	{
		Launch();
		Console.WriteLine(Screen());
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
		Scenes.Register();
		Engine.LoadScene("Promo");
		Console.WriteLine(Screen());
		while (Engine.sceneName != "GameScene" && !Engine.quit)
		{
			Run(Engine.FRAME_TIME);
		}
		Run(1f);
	}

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
			Done(Engine.Find<UIScrollBar>().Drag(float.Parse(word[1], CultureInfo.InvariantCulture)), "the level slider");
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
		return s.ToString();
	}

	static string Shown(GameObject display)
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
