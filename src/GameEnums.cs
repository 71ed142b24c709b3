/// <summary>
/// Where the game is: the main menu, the ready screen (also the pause before a race), play, result.
/// </summary>
public enum eGameState
{
	NONE,
	GAME_READY,
	GAME_PAUSE,
	GAME_PLAY,
	GAME_RESULT,
}

/// <summary>
/// In level-slider order, 0 to 5, which is also the order of Constants.leaderboardID; the saved
/// default 1 is NORMAL.
/// </summary>
public enum eGameLevel
{
	GAME_EASY,
	GAME_NORMAL,
	GAME_HELL,
	GAME_INFERNO,
	GAME_UPDOWN,
	GAME_UPDOWN_HELL,
	NONE,
}

public enum eGameType
{
	GAME_SINGLE,
	GAME_MULTIPLAY,
}

public enum eMenuState
{
	MENU_NONE,
	MENU_MAIN,
	MENU_PAUSE,
	MENU_RESULT,
}

public enum ePopupMenu
{
	POPUP_NONE,
	POPUP_RATE,
	POPUP_LOBBY,
	POPUP_SHOP,
	POPUP_NTF_1ON1_WAITTING,
	POPUP_NTF_INVITE_WAITTING,
	POPUP_NTF_INVITE_MSG,
	POPUP_NTF_INVITE_DECLINE_MSG,
	POPUP_NTF_CONTINUE,
	POPUP_NTF_LOGIN,
	POPUP_NTF_LEAVEROOM,
	POPUP_NTF_CREATE_ROOM_FAIL,
	POPUP_NTF_ROOM_GAME,
}

/// <summary>
/// Where RoomConnector is with the other player: nowhere, looking for a room, in a room.
/// </summary>
public enum eNetState
{
	NET_NONE,
	NET_CONNECTING,
	NET_CONNECTED,
}

/// <summary>
/// One of four picked per game; NONE keeps the textures the strips have.
/// </summary>
public enum eSkySkin
{
	SKY_MORNING,
	SKY_AFTERNOON,
	SKY_NIGHT,
	NONE,
}

/// <summary>
/// Random.Range(0, 6) picks one of the three PIPE_ skins (pipeList) or the three WOOD_ skins (woodList).
/// </summary>
public enum ePipeSkin
{
	PIPE_ICE,
	PIPE_TWO,
	PIPE_THREE,
	WOOD_NORMAL,
	WOOD_TWO,
	WOOD_THREE,
	NONE,
}

public enum ePipeLevel
{
	NONE,
	PIPE_LEVEL_NORMAL,
	PIPE_LEVEL_MOVE,
	PIPE_LEVEL_TWO_MOVE,
	PIPE_LEVEL_SLOWLY,
}

public enum eBirdState
{
	BIRD_IDLE,
	BIRD_JUMP_START,
	BIRD_JUMP,
	BIRD_JUMP_FINISH,
	BIRD_DIE,
}

/// <summary>
/// Values of Constants.isSound: 2 and 1 play sound effects (2 with music), SOUND_OFF none.
/// </summary>
public class eSoundOnOff
{
	public const int SOUND_OFF = 0;
}
