/*
 * Builds the promotion and the game scene from code. Register maps each scene name to a builder,
 * and Game.Launch calls it before Engine.LoadScene("Promo"). Each builder makes objects with Make
 * and its helpers, adds components, and fills the references that GameManager, GUIMgr and the
 * other components read, so a field left unset here reaches them empty. A button holds only a
 * target object and a handler name, which Game.Press matches by functionName and, if given, by
 * object name.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the two scenes: their objects, components and the fields the editor would have
/// set. The promo scene holds FullAdManager; GameScene holds the camera with GameManager, the world
/// (birds, pipe pools, big pipes, the coin-rush prefab, ground, sky, weed, mountains) and the UI root
/// with GUIMgr, its menus, popups, displays and buttons. UI buttons sit far below the world, out of
/// the birds' way.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["Promo"] = BuildPromo;
		Engine.scenes["GameScene"] = BuildGame;
	}

	static void BuildPromo()
	{
		GameObject promo = Make("FullAdManager", null, 0f, 0f, 0f);
		promo.AddComponent<FullAdManager>();
		// Both buttons target the promotion's own object, so their handlers go to FullAdManager;
		// Game.Screen's promo line names the same two handlers.
		Button(promo, "Close", promo, "OnClickClose");
		Button(promo, "Ad", promo, "OnClickAd");
	}

	static void BuildGame()
	{
		GameObject cam = Make("Main Camera", null, 0f, 8.8f, -56.75f);
		// Game.Screen reaches GameManager through Camera.main, which finds the camera by this tag.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameManager gm = cam.AddComponent<GameManager>();
		cam.AddComponent<CameraShake>();
		gm.newSound = Sound(cam, 1.5f);
		gm.resultSound = Sound(cam, 1f);
		gm.startSound = Sound(cam, 0.5f);
		gm.winSound = Sound(cam, 2f);
		gm.loseSound = Sound(cam, 2f);
		// These two tracks are the ones Game.Screen checks: it reports music on while either
		// plays, and both loop.
		gm.backgroundSound_0 = Sound(cam, 60f);
		gm.backgroundSound_1 = Sound(cam, 60f);
		gm.backgroundSound_0.loop = true;
		gm.backgroundSound_1.loop = true;

		// Both birds start at the same spot; only myBird has MY_BIRD set, and Game.Screen shows
		// atherBird only while it is active.
		gm.myBird = Bird("Bird", true);
		gm.atherBird = Bird("OtherBird", false);
		gm.pipeList = new Pipe[8];
		gm.woodList = new Pipe[8];
		// Each index gets one pipe pair and one wood pair of the same shape; only the texture
		// prefix differs, matching the PIPE_ and WOOD_ skins of ePipeSkin.
		for (int i = 0; i < 8; i++)
		{
			gm.pipeList[i] = MakePipe("Pipe_" + i, "Sprite/pipe_");
			gm.woodList[i] = MakePipe("Wood_" + i, "Sprite/wood_");
		}
		gm.pipesList = new Pipes[6];
		for (int i = 0; i < 6; i++)
		{
			// Indices 0 to 2 use pipe textures and 3 to 5 wood, and pipeNumber i % 3 + 1 runs 1,
			// 2, 3 twice; for example, i = 4 gives wood textures and number 2.
			gm.pipesList[i] = MakePipes("BigPipe_" + i, i < 3 ? "Sprite/pipe_" : "Sprite/wood_", i % 3 + 1);
		}
		gm.coinsObject = CoinRushPrefab();
		gm.ground_1 = MakeGround("Ground_1", 0f);
		// The ground collider is 100 wide around its object, so strips at x 0 and -100 cover
		// -50..50 and -150..-50 and meet without a gap.
		gm.ground_2 = MakeGround("Ground_2", -100f);
		// Each background pair shares y and z and differs only in x: sky at 0 and 22.5, weed at 0
		// and 16, mountains at 0 and 20.
		gm.sky_1 = Strip("Sky_1", 0f, 11f, 10f).AddComponent<Sky>();
		gm.sky_2 = Strip("Sky_2", 22.5f, 11f, 10f).AddComponent<Sky>();
		gm.weed_1 = Strip("Weed_1", 0f, 1f, 0f).AddComponent<Weed>();
		gm.weed_2 = Strip("Weed_2", 16f, 1f, 0f).AddComponent<Weed>();
		// Serialized writes BASE_Y and BASE_Z on Sky, the base type of Mountain, with the same 5
		// and 8 the strip is placed at.
		gm.mountain_1 = Serialized(Strip("Mountain_1", 0f, 5f, 8f).AddComponent<Mountain>(), "BASE_Y", 5f, "BASE_Z", 8f);
		gm.mountain_2 = Serialized(Strip("Mountain_2", 20f, 5f, 8f).AddComponent<Mountain>(), "BASE_Y", 5f, "BASE_Z", 8f);

		GameObject ui = Make("UI Root", null, 0f, -10000f, 0f);
		GUIMgr gui = ui.AddComponent<GUIMgr>();
		gm.playCountLabel = Sprite(ui, "PlayCount", "");
		// Score displays start with their digits hidden, so Game.Shown prints - for each until the
		// game shows them; the two coin counts use BigScoreMgr.
		gm.scoreManager = ScoreDisplay<ScoreMgr>(ui, "Score");
		gm.resultScoreManager = ScoreDisplay<ScoreMgr>(ui, "ResultScore");
		gm.bestScoreManager = ScoreDisplay<ScoreMgr>(ui, "BestScore");
		gm.bestScoreManager.AddComponent<NewImage>().newImage = Sprite(gm.bestScoreManager, "New", "New").gameObject;
		gm.coinScoreManager = ScoreDisplay<BigScoreMgr>(ui, "Coins");
		gm.resultCoinScoreManager = ScoreDisplay<BigScoreMgr>(ui, "ResultCoins");

		// The main menu is built active, unlike the pause and result menus, so it is up as soon as
		// the scene exists; its buttons send their handlers to the UI root, which holds GUIMgr.
		gui.mainMenu = Make("MainMenu", ui, 0f, 0f, 0f);
		gui.mainMenuStart = Button(gui.mainMenu, "Start", ui, "OnClickStart").gameObject;
		gui.mainMenuLockButton = Button(gui.mainMenu, "Lock", ui, "OnClick_Main_Lock").gameObject;
		gui.soundOnOffButton = Button(gui.mainMenu, "Sound", ui, "OnClickSound").gameObject.AddComponent<UISprite>();
		foreach (string handler in new string[] { "OnClick_Main_Left", "OnClick_Main_Right", "OnClick_Main_Shop", "OnClickLobby", "OnClickRank",
			"OnShowingAchievement", "OnSignout", "OnClick_Main_More", "OnClick_Main_Web", "OnClick_Main_Rate", "OnClickExit" })
		{
			// The button name is the text after the last underscore, so OnClick_Main_Left gives
			// Left; with no underscore, LastIndexOf returns -1, and OnClickLobby keeps its whole
			// name.
			Button(gui.mainMenu, handler.Substring(handler.LastIndexOf('_') + 1), ui, handler);
		}

		gui.scrollButton = Make("LevelSlider", ui, -175f, -115f, 0f).AddComponent<UIScrollBar>();
		// The collider makes the slider touchable for the drag command; Game.Screen reports its
		// scrollValue and this foreground's sprite name.
		gui.scrollButton.gameObject.AddComponent<BoxCollider>();
		Sound(gui.scrollButton.gameObject, 0.2f);
		gui.scrollButton.foreground = Sprite(gui.scrollButton.gameObject, "Foreground", "Level_Normal");

		gui.pauseMenu = Hidden(ui, "PauseMenu");
		gui.pauseReadyIcon = Sprite(gui.pauseMenu, "ReadyIcon", "");
		gui.pauseOtherReadyIcon = Sprite(gui.pauseMenu, "OtherReadyIcon", "");
		gui.pauseButton = Button(ui, "Pause", ui, "OnClickPause").gameObject;
		gui.pauseImage = Sprite(ui, "Paused", "Pause");
		// Sprite has no hidden form, so Paused is switched off here, while Pause and Stop stay
		// among the root's visible children that Game.Screen lists.
		gui.pauseImage.gameObject.SetActive(false);
		gui.playStopButton = Button(ui, "Stop", ui, "OnClickStop");

		gui.resultMenu = Hidden(ui, "ResultMenu");
		gui.resultMenuText = Make("GameOver", gui.resultMenu, 0f, 0f, 0f);
		gui.resultMenuBack = Make("Back", gui.resultMenu, 0f, 0f, 0f);
		gui.resultMenuRank = Button(gui.resultMenu, "Rank", ui, "OnClickRank").gameObject;
		gui.resultMenuLobby = Button(gui.resultMenu, "Lobby", ui, "OnClickLobby").gameObject;
		// Retry sends OnClickStart like the main menu's Start, so a press of OnClickStart without
		// a button name takes the first of the two that Game.Press finds and that accepts the
		// press.
		gui.resultMenuStart = Button(gui.resultMenu, "Retry", ui, "OnClickStart").gameObject;
		gui.resultMenuExit = Button(gui.resultMenu, "Exit", ui, "OnClickExit").gameObject;
		gui.resultMenuShare = Button(gui.resultMenu, "Share", ui, "TouchShares").gameObject;
		gui.resultMenuMain = Button(gui.resultMenu, "Main", ui, "OnClickMenu").gameObject;

		// Top, middle and bottom are made active under a hidden panel, so they appear with it
		// until MultiResultMgr switches them; the two player labels are the ones setupPlayer
		// fills.
		MultiResultMgr multi = Hidden(ui, "MultiResult").AddComponent<MultiResultMgr>();
		multi.top = Make("Top", multi.gameObject, 0f, 0f, 0f);
		multi.title = Sprite(multi.top, "Title", "");
		multi.middle = Make("Middle", multi.gameObject, 0f, 0f, 0f);
		multi.playerLabels = new UILabel[] { Label(multi.middle, "Player_1"), Label(multi.middle, "Player_2") };
		multi.bottom = Make("Bottom", multi.gameObject, 0f, 0f, 0f);
		Button(multi.bottom, "Rematch", ui, "OnClick_Multi_Start");
		Button(multi.bottom, "Menu", ui, "OnClick_Multi_Menu");
		Button(multi.bottom, "Lobby", ui, "OnClick_Multi_Lobby");
		gui.resultMultiMenu = multi;

		gui.noticePopup = Make("NoticePopup", ui, 0f, 0f, 0f);
		Button(gui.noticePopup, "Close", ui, "OnClick_Ntf_Close");
		Button(gui.noticePopup, "Link", ui, "OnClick_Ntf_Link");
		gui.moreGamePopup = Hidden(ui, "MoreGamePopup");

		// The rate popup is the one GUIMgr knows as popupLock, and its Close sends the same
		// handler as the lobby's Close.
		gui.popupLock = Hidden(ui, "RatePopup");
		Button(gui.popupLock, "Rate", ui, "OnClick_Rate_Rate");
		Button(gui.popupLock, "Close", ui, "OnClick_Lobby_Close");

		gui.popupShop = Hidden(ui, "ShopPopup").AddComponent<ShopPopupMgr>();
		foreach (string product in new string[] { "coin_1000", "coin_6000", "coin_14000", "coin_30000", "coin_80000", "coin_200000" })
		{
			// All six product buttons send OnClick_Shop_Buy to the shop's own object and differ
			// only by name, so "press OnClick_Shop_Buy coin_6000" selects one, while a press
			// without a name takes the first, coin_1000, if it accepts.
			Button(gui.popupShop.gameObject, product, gui.popupShop.gameObject, "OnClick_Shop_Buy");
		}
		Button(gui.popupShop.gameObject, "Close", ui, "OnClick_Shop_Close");

		gui.popupLobby = Hidden(ui, "LobbyPopup");
		Button(gui.popupLobby, "QuickStart", ui, "OnClick_Lobby_QuickStart");
		gui.popupLobbyInvite = Button(gui.popupLobby, "Invite", ui, "OnClick_Lobby_Invite");
		gui.popupLobbyInBox = Button(gui.popupLobby, "InBox", ui, "OnClick_Lobby_InBox");
		gui.popupLobby1on3 = Button(gui.popupLobby, "1on3", ui, "OnClick_Lobby_1on3");
		gui.popupLobby2on2 = Button(gui.popupLobby, "2on2", ui, "OnClick_Lobby_2on2");
		Button(gui.popupLobby, "Shop", ui, "OnClick_Lobby_Shop");
		Button(gui.popupLobby, "Close", ui, "OnClick_Lobby_Close");

		gui.popupRoom = Hidden(ui, "RoomPopup").AddComponent<RoomPopup>();
		gui.popupRoom.playerLabels = new UILabel[] { Label(gui.popupRoom.gameObject, "Player_1"), Label(gui.popupRoom.gameObject, "Player_2") };
		// One UIBird serves as both gui.uiBird and the room popup's uiBird; its sprite is what
		// Game.Screen reports as the room bird.
		gui.uiBird = Make("Bird", gui.popupRoom.gameObject, 0f, 0f, 0f).AddComponent<UIBird>();
		gui.uiBird.birdSprite = gui.uiBird.gameObject.AddComponent<UISprite>();
		gui.popupRoom.uiBird = gui.uiBird;
		Button(gui.popupRoom.gameObject, "Start", ui, "OnClick_Room_Start");
		Button(gui.popupRoom.gameObject, "Close", ui, "OnClick_Room_Close");
		Button(gui.popupRoom.gameObject, "Left", ui, "OnClick_Lobby_Left");
		Button(gui.popupRoom.gameObject, "Right", ui, "OnClick_Lobby_Right");

		gui.popupWait = Hidden(ui, "WaitPopup");
		// Game.Screen reads the first label under the wait popup, so this Message label has to
		// stay the first one added there.
		Label(gui.popupWait, "Message");
		gui.popupWaitCancel = Button(gui.popupWait, "Cancel", ui, "OnClick_Wait_Cancel");
		gui.popupWaitConfirm = Button(gui.popupWait, "Confirm", ui, "OnClick_Wait_Confirm");
	}

	static FlappyBird Bird(string name, bool mine)
	{
		GameObject go = Make(name, null, -3f, 10.4f, 0f);
		go.tag = "Bird";
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>();
		FlappyBird bird = go.AddComponent<FlappyBird>();
		bird.MY_BIRD = mine;
		// Of eight models, only the first is active and textured red; Game.Bird reports the last
		// active model, so it shows model 0 after building.
		bird.birdModel = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			bird.birdModel[i] = Make("Model_" + i, go, 0f, 0f, 0f);
			bird.birdModel[i].AddComponent<Animator>();
			bird.birdModel[i].AddComponent<Renderer>();
			bird.birdModel[i].SetActive(i == 0);
		}
		bird.birdModel[0].renderer.material.mainTexture = Resources.Load(Constants.BIRD_RED_IMAGE_PATH) as Texture;
		bird.birdEffect = Make("Effect", go, 0f, 0f, 0f).AddComponent<BirdEffect>();
		bird.birdEffect.effectList = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// The five effects are named from BirdEffect.Effects values 0 to 4 and start hidden;
			// Game.Bird prints the last active effect's name, or - when none is active.
			bird.birdEffect.effectList[i] = Hidden(bird.birdEffect.gameObject, ((BirdEffect.Effects)i).ToString());
		}
		bird.jumpSound = Sound(go, 0.3f);
		bird.jumpBadSound = Sound(go, 0.3f);
		bird.jumpClassicSound = Sound(go, 0.3f);
		bird.deadSound = Sound(go, 1f);
		bird.coinSound = Sound(go, 0.3f);
		return bird;
	}

	/// <summary>
	/// Top is the lower pipe and Bottom the upper one, as Pipe places them: each reaches 7 into the
	/// gap, so the opening is pipeGap - 14 high around the coin.
	/// </summary>
	static Pipe MakePipe(string name, string textures)
	{
		GameObject go = Make(name, null, 9f, 0f, 0f);
		Pipe pipe = go.AddComponent<Pipe>();
		// Game.Ahead passes Top as the lower collider and Bottom as the upper. Top spans -23..7
		// and Bottom 20 + 8 ± 15 = 13..43, which gives an opening of 7..13 with the coin at 10.
		pipe.topTransform = Solid(Make("Top", go, 0f, 0f, 0f), -8f, 30f, 2f, "Wall").transform;
		pipe.bottomTransform = Solid(Make("Bottom", go, 0f, 20f, 0f), 8f, 30f, 2f, "Wall").transform;
		pipe.scoreSound = Sound(go, 0.3f);
		pipe.pipeTextures = Textures(textures);
		pipe.coin = MakeCoin(go, 0f, 10f);
		pipe.coin.gameObject.SetActive(false);
		return pipe;
	}

	/// <summary>The lower body reaches up to 4, the upper one starts at pipeGap: coins fly in between.</summary>
	static Pipes MakePipes(string name, string textures, int number)
	{
		GameObject go = Make(name, null, 13f, 0f, 0f);
		Pipes pipes = go.AddComponent<Pipes>();
		pipes.pipeNumber = number;
		pipes.topBodyTransform = Solid(Make("TopBody", go, 0f, 10f, 0f), 15f, 30f, 3f, "Wall").transform;
		// As built, the top body spans 10..40 and the bottom body -30..4, so Game.Ahead reports an
		// opening of 4..10, with the three coins across it at y 7.
		pipes.bottomBodyTransform = Solid(Make("BottomBody", go, 0f, 0f, 0f), -13f, 34f, 3f, "Wall").transform;
		pipes.scoreSound = Sound(go, 0.3f);
		pipes.pipeTextures = Textures(textures);
		pipes.coins = new Coin[] { MakeCoin(go, -1f, 7f), MakeCoin(go, 0f, 7f), MakeCoin(go, 1f, 7f) };
		return pipes;
	}

	static CoinRush CoinRushPrefab()
	{
		GameObject go = Make("CoinRush", null, 0f, 0f, 0f);
		CoinRush rush = go.AddComponent<CoinRush>();
		// Five columns 1.5 apart by three rows 2 apart give 15 coins at x 0..6 and y 6, 8 and 10,
		// relative to the rush.
		for (int column = 0; column < 5; column++)
		{
			for (int row = 0; row < 3; row++)
			{
				MakeCoin(go, column * 1.5f, 6f + row * 2f);
			}
		}
		// The filled object goes to Engine.MakePrefab and becomes GameManager's coinsObject.
		Engine.MakePrefab(go);
		return rush;
	}

	static Coin MakeCoin(GameObject parent, float x, float y)
	{
		GameObject go = Make("Coin", parent, x, y, 0f);
		go.tag = "Coin";
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go.AddComponent<Coin>();
	}

	static Ground MakeGround(string name, float x)
	{
		GameObject go = Make(name, null, x, 0f, 0f);
		go.AddComponent<Renderer>().material.mainTexture = Resources.Load(Constants.GROUND_1_IMAGE_PATH) as Texture;
		BoxCollider box = go.AddComponent<BoxCollider>();
		// A center of -5 and a height of 10 put the collider's top at the object's y, so the
		// ground surface is at y 0.
		box.center = new Vector3(0f, -5f, 0f);
		box.size = new Vector3(100f, 10f, 4f);
		go.tag = "Ground";
		return go.AddComponent<Ground>();
	}

	static GameObject Solid(GameObject go, float centerY, float height, float width, string tag)
	{
		go.AddComponent<Renderer>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, centerY, 0f);
		box.size = new Vector3(width, height, 2f);
		go.tag = tag;
		return go;
	}

	static Texture[] Textures(string path)
	{
		// Suffixes 1 to 3 give the three skins of one kind; an asset that is not a Texture comes
		// back null through as.
		return new Texture[] { Resources.Load(path + "1") as Texture, Resources.Load(path + "2") as Texture, Resources.Load(path + "3") as Texture };
	}

	static GameObject Strip(string name, float x, float y, float z)
	{
		GameObject go = Make(name, null, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>Sets [SerializeField] fields, name and value by turns, as the editor saves them.</summary>
	static T Serialized<T>(T component, params object[] fields) where T : Component
	{
		for (int i = 0; i < fields.Length; i += 2)
		{
			// Arguments come in name, value pairs. Private fields of a base class are not found
			// through the derived type, so the lookup goes to typeof(T).BaseType, which holds them
			// for Mountain.
			typeof(T).BaseType.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
		}
		return component;
	}

	static GameObject ScoreDisplay<T>(GameObject ui, string name) where T : ScoreMgr, new()
	{
		GameObject go = Make(name, ui, 0f, 0f, 0f);
		// AddComponent<T> and GetComponent<T> return the same component; its Digits label is
		// hidden, so Game.Shown prints - until a score is shown.
		go.AddComponent<T>().scoreLabel = Label(go, "Digits");
		go.GetComponent<T>().scoreLabel.gameObject.SetActive(false);
		return go;
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// The parent is set before localPosition, so coordinates are relative to the parent;
			// objects without a parent are placed in world space.
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Hidden(GameObject parent, string name)
	{
		GameObject go = Make(name, parent, 0f, 0f, 0f);
		// Only this object is deactivated: children added later are active themselves yet hidden
		// with it. Game.Screen checks activeSelf for the root's direct children and
		// activeInHierarchy for the wait popup and the score digits.
		go.SetActive(false);
		return go;
	}

	static UIButton Button(GameObject parent, string name, GameObject target, string functionName)
	{
		GameObject go = Make(name, parent, 0f, 0f, 0f);
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		button.target = target;
		button.functionName = functionName;
		return button;
	}

	static UILabel Label(GameObject parent, string name)
	{
		return Make(name, parent, 0f, 0f, 0f).AddComponent<UILabel>();
	}

	static UISprite Sprite(GameObject parent, string name, string spriteName)
	{
		UISprite sprite = Make(name, parent, 0f, 0f, 0f).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static AudioSource Sound(GameObject go, float length)
	{
		AudioSource sound = go.AddComponent<AudioSource>();
		sound.length = length;
		return sound;
	}
}
