/*
 * Keeps the game's shared global state and fixed identifiers in static members. Helpers alongside
 * them save and merge the player's coins, wins and owned bird skins, build and parse a multiplayer
 * map order, and map skin numbers to icon names and model groups. Local saves go through
 * PlayerPrefs in SaveLocalData and LoadLocalData. getUserInfo and setUserInfo exchange the same
 * values as comma-separated text: coins first, then wins, then skin numbers. PlayerGameInfo packs
 * and unpacks one player's round state as pipe-separated text, and the constant classes at the end
 * supply message codes, model groups and skin numbers.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Constants
{
	public const string HOME_PAGE_URL = "http://www.skygame.example/";
	public const string GOOGLE_STORE_URL = "market://details?id=APP_PACKAGE_ID_PLACEHOLDER";
	public const string APPLE_STORE_URL = "https://itunes.apple.com/us/app/idAPP_ID_PLACEHOLDER?l=ko&ls=1&mt=8";
	public const string TZFE_STORE_URL = "market://details?id=APP_PACKAGE_ID_PLACEHOLDER";

#region admob
	public const string ADMOB_BANNER_ID = "ADMOB_BANNER_ID_PLACEHOLDER";
	public const string ADMOB_CPC_ID = "ADMOB_INTERSTITIAL_ID_PLACEHOLDER";
#endregion admob

	public static bool HORIZON_MODE = false;

#region DEBUG
	/// <summary>
	/// LoadLocalData overwrites this at each step: first "load", then "win:coin", then the raw
	/// purchase string. Its value therefore shows how far the last load got.
	/// </summary>
	public static string DEBUG_STR = "None";
#endregion DEBUG

#region gameConstData
	public const bool useGameMgrTimer = false;
	public const string USER_LOCAL_DATA_BESTSCORE_KEY = "bestScore";
	public const string USER_LOCAL_DATA_EASY_BESTSCORE_KEY = "easyBestScore";
	public const string USER_LOCAL_DATA_HELL_BESTSCORE_KEY = "hellBestScore";
	public const string USER_LOCAL_DATA_INFERNO_BESTSCORE_KEY = "infernoBestScore";
	public const string USER_LOCAL_DATA_UPDOWN_BESTSCORE_KEY = "updownBestScore";
	public const string USER_LOCAL_DATA_UPDOWN_HELL_BESTSCORE_KEY = "updownHellBestScore";
	public const string USER_LOCAL_DATA_LOCK_BIRD_KEY = "lockBird";
	public const string USER_LOCAL_DATA_LEVEL_KEY = "gameLevelType";
	public const string USER_LOCAL_DATA_ADMOB_KEY = "admobCount";
	public const string USER_LOCAL_DATA_SOUND_KEY = "soundOnOff";

	public const string USER_LOCAL_DATA_COIN_KEY = "coinCount";
	public const string USER_LOCAL_DATA_WIN_KEY = "winCount";
	public const string USER_LOCAL_DATA_LOGIN_KEY = "loginHistory";
	public const string USER_LOCAL_DATA_NOTICE_KEY = "noticePopup";
	public const string USER_LOCAL_DATA_HOME_AD_KEY = "homeAd";
	public const string USER_LOCAL_DATA_NEW_GAME_KEY = "newGame";
	public const string USER_LOCAL_DATA_PURCHASE_INFO_KEY = "purchaseInfo";
	public const string USER_LOCAL_DATA_SELECT_BIRD_KEY = "selectBird";


	public static int isAdView = 0;
	public static int isNoticePopup = 0;
	public static int isNewGame = 0;
	public static int isLoginHistory = 0;
	/// <summary>
	/// winCount, coinCount and purchaseList are the values SaveLocalData writes and LoadLocalData
	/// and setUserInfo fill in. purchaseList holds eBirdSkin numbers.
	/// </summary>
	public static int winCount = 0;
	public static int coinCount = 0;
	public static List<int> purchaseList = new List<int>();

	//Sound
	public static int isSound = 1;
	public static int isLockBird = 0;
	public static eMenuState currentMenu = eMenuState.MENU_NONE;
	public static ePopupMenu currentPopup = ePopupMenu.POPUP_NONE;

	public static eGameLevel gameLevel = eGameLevel.NONE;
	public static eGameState gameState = eGameState.NONE;

	public static eGameType gameType = eGameType.GAME_SINGLE;

	public static string[] leaderboardID = { "flp_easy", "flp_normal", "flp_hard", "flp_hell", "flp_ud_normal", "flp_ud_hell" };

	public const string BIRD_RED_IMAGE_PATH = "Sprite/red";
	public const string BIRD_BLUE_IMAGE_PATH = "Sprite/blue";
	public const string BIRD_YELLOW_IMAGE_PATH = "Sprite/yellow";
	public const string BIRD_PURPLE_IMAGE_PATH = "Sprite/purple";
	public const string BIRD_GREEN_IMAGE_PATH = "Sprite/green";
	public const string BIRD_SKY_IMAGE_PATH = "Sprite/sky";

	public const string CLASSIC_RED_IMAGE_PATH = "Sprite/classic_red";
	public const string CLASSIC_BLUE_IMAGE_PATH = "Sprite/classic_blue";
	public const string CLASSIC_YELLOW_IMAGE_PATH = "Sprite/classic_yellow";
	public const string CLASSIC_PURPLE_IMAGE_PATH = "Sprite/classic_purple";
	public const string CLASSIC_GREEN_IMAGE_PATH = "Sprite/classic_green";
	public const string CLASSIC_SKY_IMAGE_PATH = "Sprite/classic_sky";

	public const string BAD_RED_IMAGE_PATH = "Sprite/bad_red";
	public const string BAD_BLUE_IMAGE_PATH = "Sprite/bad_blue";
	public const string BAD_YELLOW_IMAGE_PATH = "Sprite/bad_yellow";
	public const string BAD_PURPLE_IMAGE_PATH = "Sprite/bad_purple";
	public const string BAD_GREEN_IMAGE_PATH = "Sprite/bad_green";
	public const string BAD_SKY_IMAGE_PATH = "Sprite/bad_sky";


	public const string LEVEL_EASY_IMAGE_PATH = "Level_Easy";
	public const string LEVEL_NORMAL_IMAGE_PATH = "Level_Normal";
	public const string LEVEL_HELL_IMAGE_PATH = "Level_Hell";
	public const string LEVEL_INFERNO_IMAGE_PATH = "Level_Inferno";
	public const string LEVEL_UPDOWN_IMAGE_PATH = "Level_New";
	public const string LEVEL_UPDOWN_HELL_IMAGE_PATH = "Level_New_2";


	public const string GROUND_1_IMAGE_PATH = "Sprite/background_1";
	public const string GROUND_2_IMAGE_PATH = "Sprite/background_2";
	public const string SKY_1_IMAGE_PATH = "Sprite/background_1";
	public const string SKY_2_IMAGE_PATH = "Sprite/background_2";
	public const string SKY_3_IMAGE_PATH = "Sprite/background_3";
	public const string WEED_1_IMAGE_PATH = "Sprite/background_1";
	public const string WEED_2_IMAGE_PATH = "Sprite/background_2";
	public const string WEED_3_IMAGE_PATH = "Sprite/background_3";
	public const string MOUNTAIN_1_IMAGE_PATH = "Sprite/background_1";
	public const string MOUNTAIN_2_IMAGE_PATH = "Sprite/background_2";
	public const string MOUNTAIN_3_IMAGE_PATH = "Sprite/background_3";
	public const string PIPE_1_IMAGE_PATH = "Sprite/pipe_1";
	public const string PIPE_2_IMAGE_PATH = "Sprite/pipe_2";
	public const string PIPE_3_IMAGE_PATH = "Sprite/pipe_3";
	public const string WOOD_1_IMAGE_PATH = "Sprite/wood_1";
	public const string WOOD_2_IMAGE_PATH = "Sprite/wood_2";
	public const string WOOD_3_IMAGE_PATH = "Sprite/wood_3";

	// leaderboard
	public const string SCORE_LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER_NORMAL";
	public const string EASYSCORE_LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER_EASY";
	public const string HELLSCORE_LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER_HELL";
	public const string INFERNOSCORE_LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER_INFERNO";
	public const string UPDOWN_SCORE_LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER_UPDOWN";
	public const string UPDOWN_HELL_SCORE_LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER_UPDOWN_HELL";

	public const float resultOpenSecond = 1.5f;

	/// <summary>
	/// Per-manager step counters. initSubState puts all six back to 0 but leaves
	/// admobInterstitialCount alone.
	/// </summary>
	public static int gameMgrSubState = 0;
	public static int guiMgrSubState = 0;
	public static int birdMgrSubState = 0;
	public static int autoBirdMgrSubState = 0;
	public static int birdMgrFixedSubState = 0;
	public static int groundSubState = 0;
	public static int admobInterstitialCount = 0;

	/// <summary>
	/// Multiplayer map state. MakeMap and setupMap both rebuild mapList and multiPlayMap and reset
	/// currentMapFocus to 0. Only setupMap changes isHost, always setting it to false.
	/// </summary>
	public static bool isHost = false;
	public static List<int> mapList = new List<int>();
	public static int currentMapFocus = 0;
	public static string multiPlayMap = "";
	public static int randMapId = 0;
	public static int multiBirdSkin = 0;
	public static int multiOtherBirdSkin = 0;
	public static eNetState currentNetState = eNetState.NET_NONE;
#endregion gameConstData
	public static void initSubState()
	{
		gameMgrSubState = 0;
		guiMgrSubState = 0;
		birdMgrSubState = 0;
		autoBirdMgrSubState = 0;
		birdMgrFixedSubState = 0;
		groundSubState = 0;
	}

	/// <summary>
	/// Builds a fresh shuffled map order and its text form in multiPlayMap, discarding any previous
	/// order. The text is the form setupMap parses back into the same list.
	/// </summary>
	public static void MakeMap()
	{
		currentMapFocus = 0;
		multiPlayMap = "";
		mapList.Clear();

		// The int overload of Random.Range excludes its maximum, so randMapId falls in 0 to 9999.
		// Nothing else in this method reads it.
		randMapId = Random.Range(0, 10000);

		// Five passes over the values 0 to 6 give 35 entries, with each value appearing exactly
		// five times before shuffling.
		for (int i = 0; i < 5; i++)
		{
			mapList.Add(0);
			mapList.Add(1);
			mapList.Add(2);
			mapList.Add(3);
			mapList.Add(4);
			mapList.Add(5);
			mapList.Add(6);
		}

		// This is a Fisher-Yates shuffle. randomIndex runs from i to Count-1 inclusive, so an
		// element may stay where it is, and every ordering of the 35 entries is equally likely.
		// Drawing from 0 instead of i would bias the result.
		for (int i = 0; i < mapList.Count; i++)
		{
			int temp = mapList[i];
			int randomIndex = Random.Range(i, mapList.Count);
			mapList[i] = mapList[randomIndex];
			mapList[randomIndex] = temp;
		}

		// Joins with '.' and no trailing separator. For example, a list [3,0,6] becomes "3.0.6",
		// which setupMap splits on the same character.
		for (int i = 0; i < mapList.Count; i++)
		{
			if (i == mapList.Count - 1)
			{
				multiPlayMap += mapList[i].ToString();
			}
			else
			{
				multiPlayMap += mapList[i].ToString() + ".";
			}
		}

	}

	/// <summary>
	/// Replaces the map state with the given dot-separated text and marks this side as not the
	/// host. mapList is cleared before parsing. A piece that is not an integer, including the
	/// single empty piece an empty string yields, makes int.Parse throw a FormatException and
	/// leaves the list partly filled.
	/// </summary>
	public static void setupMap(string mapInfo)
	{
		isHost = false;
		currentMapFocus = 0;
		multiPlayMap = mapInfo;
		mapList.Clear();

		string[] arr = mapInfo.Split(new char[] { '.' });
		for (int i = 0; i < arr.Length ; i++)
		{
			mapList.Add(int.Parse(arr[i]));
		}
	}

	/// <summary>
	/// Produces "coins,wins,skin,skin,..." in purchaseList order. For example, coinCount 120,
	/// winCount 3 and purchaseList {0,1,2,3,7} give "120,3,0,1,2,3,7". setUserInfo reads this same
	/// layout.
	/// </summary>
	public static string getUserInfo()
	{
		string spiltChar = ",";
		string str = coinCount.ToString() + spiltChar + winCount.ToString();
		for (int i = 0 ; i < purchaseList.Count ; i++) 
		{
			str += spiltChar + purchaseList[i].ToString();
		}
		return str;
	}

	/// <summary>
	/// Wins and coins are stored as ints, and purchases as one comma-joined string. str starts null
	/// so the first skin is written without a leading comma. With an empty purchaseList, str is
	/// still null when it reaches SetString. Repeated entries in purchaseList are written as they
	/// are.
	/// </summary>
	public static void SaveLocalData()
	{
		PlayerPrefs.SetInt(USER_LOCAL_DATA_WIN_KEY, winCount);
		PlayerPrefs.SetInt(USER_LOCAL_DATA_COIN_KEY, coinCount);

		string spiltChar = ",";
		string str = null;
		for (int i = 0; i < purchaseList.Count; i++)
		{
			if (str == null)
			{
				str = purchaseList[i].ToString();
			}
			else
			{
				str += spiltChar + purchaseList[i].ToString();
			}
		}

		PlayerPrefs.SetString(USER_LOCAL_DATA_PURCHASE_INFO_KEY, str);
	}

	/// <summary>
	/// Missing keys fall back to 0 wins, 0 coins and the skin list "0,1,2,3". Skins are merged into
	/// the existing purchaseList without clearing it, and values already present are skipped, so a
	/// second call adds no copies. A non-numeric piece in the stored string makes int.Parse throw.
	/// </summary>
	public static void LoadLocalData()
	{
		DEBUG_STR = "load";
		winCount = PlayerPrefs.GetInt(USER_LOCAL_DATA_WIN_KEY, 0);
		coinCount = PlayerPrefs.GetInt(USER_LOCAL_DATA_COIN_KEY, 0);
		DEBUG_STR = winCount.ToString() + ":" + coinCount.ToString();
		string strPurchaseInfo = PlayerPrefs.GetString(USER_LOCAL_DATA_PURCHASE_INFO_KEY, "0,1,2,3");
		if (strPurchaseInfo != null)
		{
			DEBUG_STR = strPurchaseInfo;
			string[] strList = strPurchaseInfo.Split(new char[] { ',' });
			for (int i = 0; i < strList.Length; i++)
			{
				if (strList[i] != null && !purchaseList.Contains(int.Parse(strList[i])))
					purchaseList.Add(int.Parse(strList[i]));
			}
		}
	}

	/// <summary>
	/// Merges counts from text in getUserInfo's layout. Coins and wins only ever rise: each takes
	/// the incoming value if it is at least the current one. Skins are unioned into purchaseList.
	/// For example, with coinCount 50 and winCount 2, the text "40,5,4" keeps coins at 50, raises
	/// wins to 5 and adds skin 4 if it is missing. Any non-numeric field throws.
	/// </summary>
	public static void setUserInfo(string contant)
	{
		string[] arr = contant.Split(new char[] { ',' });
		for (int i = 0 ; i < arr.Length; i++) 
		{
			if(i == 0)
			{
				if(arr[0] != null)
				{
					int tempCoinCount = int.Parse(arr[0]);
					if(tempCoinCount >= coinCount)
					{
						coinCount = tempCoinCount;
					}
				}
			}
			else if(i == 1)
			{
				if(arr[1] != null)
				{
					int tempWinCount = int.Parse(arr[1]);
					if(tempWinCount >= winCount)
					{
						winCount = tempWinCount;
					}
				}
			}
			else 
			{
				if( arr[i] != null && !purchaseList.Contains(int.Parse(arr[i])))
					purchaseList.Add(int.Parse(arr[i]));
			}
		}
	}

	/// <summary>
	/// The four basic skins, 0 to 3, count as owned without any purchase. Every other skin is owned
	/// only if its number is in purchaseList.
	/// </summary>
	public static bool isPurchase(int skin)
	{
		if(skin == eBirdSkin.BIRD_RED || skin == eBirdSkin.BIRD_BLUE || skin == eBirdSkin.BIRD_YELLOW || skin == eBirdSkin.BIRD_PURPLE)
			return true;
		if(purchaseList != null)
			return purchaseList.Contains(skin);
		return false;

	}

	/// <summary>
	/// Has no duplicate check, so a repeated call adds a second copy, which SaveLocalData then
	/// writes out. isPurchase is unaffected because it only asks Contains, and LoadLocalData skips
	/// repeats when merging.
	/// </summary>
	public static void purchaseBird(int skin)
	{
		purchaseList.Add(skin);
	}

	/// <summary>
	/// Returns the icon sprite name for a skin number. Any value that matches no branch, such as
	/// BIRD_MAX or a negative number, falls back to the red bird icon set on the first line.
	/// </summary>
	public static string getBirdSpriteName(int skin)
	{
		string spriteName = "Icon_Redbird";

		if(skin == eBirdSkin.BIRD_RED)
		{
			spriteName = "Icon_Redbird";
		}
		else if(skin == eBirdSkin.BIRD_YELLOW)
		{
			spriteName = "Icon_Yellowbird";
		}
		else if(skin == eBirdSkin.BIRD_BLUE)
		{
			spriteName = "Icon_Bluebird";
		}
		else if(skin == eBirdSkin.BIRD_PURPLE)
		{
			spriteName = "Icon_Purblebird";
		}
		else if(skin == eBirdSkin.BIRD_GREEN)
		{
			spriteName = "Icon_Bird_6";
		}
		else if(skin == eBirdSkin.BIRD_SKY)
		{
			spriteName = "Icon_Bird_7";
		}
		else if(skin == eBirdSkin.CLASSIC_RED)
		{
			spriteName = "Icon_ClassicBird_1";
		}
		else if(skin == eBirdSkin.CLASSIC_YELLOW)
		{
			spriteName = "Icon_ClassicBird_3";
		}
		else if(skin == eBirdSkin.CLASSIC_BLUE)
		{
			spriteName = "Icon_ClassicBird_2";
		}
		else if(skin == eBirdSkin.CLASSIC_PURPLE)
		{
			spriteName = "Icon_ClassicBird_4";
		}
		else if(skin == eBirdSkin.CLASSIC_GREEN)
		{
			spriteName = "Icon_ClassicBird_6";
		}
		else if(skin == eBirdSkin.CLASSIC_SKY)
		{
			spriteName = "Icon_ClassicBird_7";
		}
		else if(skin == eBirdSkin.BAD_RED)
		{
			spriteName = "Icon_BadBird_1";
		}
		else if(skin == eBirdSkin.BAD_YELLOW)
		{
			spriteName = "Icon_BadBird_3";
		}
		else if(skin == eBirdSkin.BAD_BLUE)
		{
			spriteName = "Icon_BadBird_2";
		}
		else if(skin == eBirdSkin.BAD_PURPLE)
		{
			spriteName = "Icon_BadBird_4";
		}
		else if(skin == eBirdSkin.BAD_GREEN)
		{
			spriteName = "Icon_BadBird_6";
		}
		else if(skin == eBirdSkin.BAD_SKY)
		{
			spriteName = "Icon_BadBird_7";
		}
		else if(skin == eBirdSkin.BIRD_ELVIS_RED)
		{
			spriteName = "Icon_Bird_elvis_1";
		}
		else if(skin == eBirdSkin.BIRD_ELVIS_YELLOW)
		{
			spriteName = "Icon_Bird_elvis_3";
		}
		else if(skin == eBirdSkin.BIRD_ELVIS_PURPLE)
		{
			spriteName = "Icon_Bird_elvis_4";
		}
		else if(skin == eBirdSkin.BIRD_GOGGLE_RED)
		{
			spriteName = "Icon_Bird_goggle_1";
		}
		else if(skin == eBirdSkin.BIRD_GOGGLE_BLUE)
		{
			spriteName = "Icon_Bird_goggle_2";
		}
		else if(skin == eBirdSkin.BIRD_GOGGLE_GREEN)
		{
			spriteName = "Icon_Bird_goggle_6";
		}
		else if(skin == eBirdSkin.BIRD_MOZART_BLUE)
		{
			spriteName = "Icon_Bird_mozart_2";
		}
		else if(skin == eBirdSkin.BIRD_MOZART_PURPLE)
		{
			spriteName = "Icon_Bird_mozart_4";
		}
		else if(skin == eBirdSkin.BIRD_MOZART_GREEN)
		{
			spriteName = "Icon_Bird_mozart_6";
		}
		else if(skin == eBirdSkin.BIRD_ROMAN_RED)
		{
			spriteName = "Icon_Bird_roman_1";
		}
		else if(skin == eBirdSkin.BIRD_ROMAN_YELLOW)
		{
			spriteName = "Icon_Bird_roman_3";
		}
		else if(skin == eBirdSkin.BIRD_ROMAN_PURPLE)
		{
			spriteName = "Icon_Bird_roman_4";
		}
		else if(skin == eBirdSkin.BIRD_VIKINGHELM_RED)
		{
			spriteName = "Icon_Bird_vikinghelm_1";
		}
		else if(skin == eBirdSkin.BIRD_VIKINGHELM_YELLOW)
		{
			spriteName = "Icon_Bird_vikinghelm_3";
		}
		else if(skin == eBirdSkin.BIRD_VIKINGHELM_SKY)
		{
			spriteName = "Icon_Bird_vikinghelm_7";
		}

		return spriteName;
	}
	
	/// <summary>
	/// Classifies a skin by which contiguous eBirdSkin block it lies in, so these range tests
	/// depend on each group's numbers staying adjacent. For example, skin 20 lies between
	/// BIRD_ELVIS_RED 18 and BIRD_ELVIS_PURPLE 20 and gives NORMAL_ELVIS (3). Values outside every
	/// block, such as 33, keep the NORMAL default.
	/// </summary>
	public static int GetModel(int skin)
	{
		int model = BirdModel.NORMAL;
		
		if(skin >= eBirdSkin.BIRD_RED && skin <= eBirdSkin.BIRD_SKY)
		{
			model = BirdModel.NORMAL;
		}
		else if(skin >= eBirdSkin.CLASSIC_RED && skin <= eBirdSkin.CLASSIC_SKY)
		{
			model = BirdModel.CLASSIC;
		}
		else if(skin >= eBirdSkin.BAD_RED && skin <= eBirdSkin.BAD_SKY)
		{
			model = BirdModel.BAD;
		}
		else if(skin >= eBirdSkin.BIRD_ELVIS_RED && skin <= eBirdSkin.BIRD_ELVIS_PURPLE)
		{
			model = BirdModel.NORMAL_ELVIS;
		}
		else if(skin >= eBirdSkin.BIRD_GOGGLE_RED && skin <= eBirdSkin.BIRD_GOGGLE_GREEN)
		{
			model = BirdModel.NORMAL_GOGGLE;
		}
		else if(skin >= eBirdSkin.BIRD_MOZART_BLUE && skin <= eBirdSkin.BIRD_MOZART_GREEN)
		{
			model = BirdModel.NORMAL_MOZART;
		}
		else if(skin >= eBirdSkin.BIRD_ROMAN_RED && skin <= eBirdSkin.BIRD_ROMAN_PURPLE)
		{
			model = BirdModel.NORMAL_ROMAN;
		}
		else if(skin >= eBirdSkin.BIRD_VIKINGHELM_RED && skin <= eBirdSkin.BIRD_VIKINGHELM_SKY)
		{
			model = BirdModel.NORMAL_VIKINGHELM;
		}
		
		return model;
	}
}

#region PlayerGameInfo
/// <summary>
/// One player's state during a multiplayer round. It is filled from '|'-separated messages by the
/// two parsing methods and written out by ToInfoString.
/// </summary>
public class PlayerGameInfo
{
	public string Id = "";

	public string name = "Bird";
	public float touchGameTime = 0 ;
	public float currentY = 0;
	public int point = 0;

	public int coin = 0;
	public int win = 0;

	public bool live = true;
	public bool isMe = false;

	public PlayerGameInfo()
	{

	}

	/// <summary>
	/// Reads only win from field 1 and coin from field 2, ignoring field 0 and anything after field
	/// 2. Messages with fewer than three fields are dropped and leave the object unchanged.
	/// Non-numeric values make int.Parse throw.
	/// </summary>
	public void ToResultInfoClass(string message)
	{
		string[] arr = message.Split(new char[] { '|' });
		if(arr.Length < 3){
			return;
		}

		if(arr[1] != null)
		{
			win = int.Parse(arr[1]);
		}
		if(arr[2] != null)
		{
			coin = int.Parse(arr[2]);
		}
	}

	/// <summary>
	/// Ignores field 0 and reads Id, name, point, live, touchGameTime and currentY from fields 1 to
	/// 6, so the message needs at least seven fields. Fewer fields throw an
	/// IndexOutOfRangeException partway through, after the earlier fields have already been
	/// assigned. bool.Parse accepts "True" or "False" in any case, which covers bool's own ToString
	/// output.
	/// </summary>
	public void ToInfoClass(string message)
	{
		string[] arr = message.Split(new char[] { '|' });
		if(arr[1] != null)
		{
			Id = arr[1];
		}
		if(arr[2] != null)
		{
			name = arr[2];
		}
		if(arr[3] != null)
		{
			point = int.Parse(arr[3]);
		}
		if(arr[4] != null)
		{
			live = bool.Parse(arr[4]);
		}
		if(arr[5] != null)
		{
			touchGameTime = float.Parse(arr[5], System.Globalization.CultureInfo.InvariantCulture);
		}
		if(arr[6] != null)
		{
			currentY = float.Parse(arr[6], System.Globalization.CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Writes seven fields at indexes 0 to 6, in this order: Id, name, point, live, touchGameTime,
	/// currentY, win. point and win are written as plain integers, and live as "True" or "False".
	/// </summary>
	public string ToInfoString()
	{
		// The floats are formatted and parsed back in the invariant culture, so peers with
		// different decimal separators agree; a name containing '|' shifts every later field.
		string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}|{5}|{6}",
		                               Id, name, point, live, touchGameTime, currentY, win);

		return message;
	}
}
#endregion PlayerGameInfo

#region MultiConnect eMesage
/// <summary>
/// Integer codes that identify multiplayer message kinds. MSG_NONE (-1) sits outside the 0 to 8
/// range of real messages.
/// </summary>
public class eMessage
{
	public const int MSG_NONE = -1;
	
	public const int MSG_CONNECTED = 0;
	public const int MSG_GAME_JOIN = 1;
	public const int MSG_GAME_READY = 2;
	public const int MSG_GAME_START = 3;
	public const int MSG_GAME_INFO = 4;
	public const int MSG_GAME_PIPE_INFO = 5;
	public const int MSG_GAME_RESULT = 6;
	public const int MSG_GAME_REGAME = 7;
	public const int MSG_GAME_ROOM = 8;
}
#endregion


/// <summary>
/// The model groups GetModel returns. NORMAL also serves as its default for unknown skins.
/// </summary>
public class BirdModel
{
	public const int NORMAL = 0;
	public const int CLASSIC = 1;
	public const int BAD = 2;	
	public const int NORMAL_ELVIS = 3;
	public const int NORMAL_GOGGLE = 4;
	public const int NORMAL_MOZART = 5;
	public const int NORMAL_ROMAN = 6;
	public const int NORMAL_VIKINGHELM = 7;
}

/// <summary>
/// Skin numbers run 0 to 32 without gaps, in groups whose members are adjacent. GetModel's range
/// tests and isPurchase's free skins 0 to 3 rely on this numbering. BIRD_MAX is one past the last
/// skin, equal to the count of 33.
/// </summary>
public class eBirdSkin
{
	public const int BIRD_RED =0;
	public const int BIRD_BLUE = 1;
	public const int BIRD_YELLOW = 2;
	public const int BIRD_PURPLE = 3;
	public const int BIRD_GREEN = 4;
	public const int BIRD_SKY = 5;
	
	public const int CLASSIC_RED = 6;
	public const int CLASSIC_BLUE = 7;
	public const int CLASSIC_YELLOW = 8;
	public const int CLASSIC_PURPLE = 9;
	public const int CLASSIC_GREEN = 10;
	public const int CLASSIC_SKY = 11;
	
	public const int BAD_RED = 12;
	public const int BAD_BLUE = 13;
	public const int BAD_YELLOW = 14;
	public const int BAD_PURPLE = 15;
	public const int BAD_GREEN = 16;
	public const int BAD_SKY = 17;
	
	public const int BIRD_ELVIS_RED = 18;
	public const int BIRD_ELVIS_YELLOW = 19;
	public const int BIRD_ELVIS_PURPLE = 20;
	
	public const int BIRD_GOGGLE_RED = 21;
	public const int BIRD_GOGGLE_BLUE = 22;
	public const int BIRD_GOGGLE_GREEN = 23;
	
	public const int BIRD_MOZART_BLUE = 24;
	public const int BIRD_MOZART_PURPLE = 25;
	public const int BIRD_MOZART_GREEN = 26;
	
	public const int BIRD_ROMAN_RED = 27;
	public const int BIRD_ROMAN_YELLOW = 28;
	public const int BIRD_ROMAN_PURPLE = 29;
	
	public const int BIRD_VIKINGHELM_RED = 30;
	public const int BIRD_VIKINGHELM_YELLOW = 31;
	public const int BIRD_VIKINGHELM_SKY = 32;
	
	public const int BIRD_MAX = 33;
}
