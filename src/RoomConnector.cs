using UnityEngine;
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// The two-player race room over Play Games real-time multiplayer. Messages are "code|fields" with
/// the eMessage codes:
/// MSG_CONNECTED "0|win|coin" a player's totals, on joining and on each result;
/// MSG_GAME_JOIN "1|skin[|map]" start pressed in the room, MSG_GAME_REGAME the same for a rematch,
/// the host adding the map of Constants.MakeMap;
/// MSG_GAME_READY "2" a touch on the race's ready screen; MSG_GAME_START "3" the host's go once both
/// are ready; MSG_GAME_INFO "4|" + PlayerGameInfo.ToInfoString() a flap or a death;
/// MSG_GAME_PIPE_INFO "5" the host's pipe tick; MSG_GAME_RESULT "6" the sender's race is over.
/// </summary>
public class RoomConnector : RealTimeMultiplayerListener
{
	private const float PIPE_CREATE_TIME = 1.38f;

	private static RoomConnector instance;

	public float percent = 0f;
	public Invitation mIncomingInvitation = null;
	public List<PlayerGameInfo> gameInfoList = new List<PlayerGameInfo>();

	private GameManager myGameMgr;
	private GUIMgr myGui;

	private bool isMyStart;
	private bool isOtherStart;
	private bool isMyReady;
	private bool isOtherReady;
	private bool isMyResult;
	private bool isOtherResult;
	private float pipeTime;

	public static RoomConnector Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new RoomConnector();
			}
			return instance;
		}
	}

	private RealTimeMultiplayer RealTime
	{
		get { return PlayGamesPlatform.Instance.RealTime; }
	}

	public void setDelegate(GameManager gameMgr, GUIMgr gui)
	{
		myGameMgr = gameMgr;
		myGui = gui;
		PlayGamesPlatform.Instance.RegisterInvitationDelegate(OnInvitationReceived);
	}

	/// <summary>
	/// Polled every frame of a race: starts the race once both players pressed start, and on the
	/// host sends a pipe tick every PIPE_CREATE_TIME of play, the first at once.
	/// </summary>
	public void ConnectorUpdate()
	{
		if(isMyStart && isOtherStart)
		{
			StartRace();
		}

		if(Constants.isHost && Constants.currentNetState == eNetState.NET_CONNECTED && Constants.gameState == eGameState.GAME_PLAY)
		{
			pipeTime += Time.deltaTime;
			if(pipeTime >= PIPE_CREATE_TIME)
			{
				pipeTime = 0f;
				Send(eMessage.MSG_GAME_PIPE_INFO.ToString());
				myGameMgr.OnRecvGameMessage(eMessage.MSG_GAME_PIPE_INFO);
			}
		}
	}

	#region lobby
	public void OnCreateRoom()
	{
		EnterLobby();
		RealTime.CreateQuickGame(this);
	}

	public void OnInvitation()
	{
		EnterLobby();
		RealTime.CreateWithInvitationScreen(this);
	}

	public void OnInBox()
	{
		EnterLobby();
		mIncomingInvitation = null;
		RealTime.AcceptFromInbox(this);
	}

	public void OnInvitationOk()
	{
		EnterLobby();
		string invitationId = mIncomingInvitation.InvitationId;
		mIncomingInvitation = null;
		RealTime.AcceptInvitation(invitationId, this);
	}

	private void EnterLobby()
	{
		Constants.gameType = eGameType.GAME_MULTIPLAY;
		Constants.currentNetState = eNetState.NET_CONNECTING;
		percent = 0f;
	}

	/// <summary>
	/// An invitation pops up on the main menu with nothing else open; otherwise it waits in the inbox.
	/// </summary>
	private void OnInvitationReceived(Invitation invitation)
	{
		mIncomingInvitation = invitation;
		if(Constants.gameState == eGameState.GAME_READY && Constants.currentPopup == ePopupMenu.POPUP_NONE)
		{
			EnterLobby();
			myGui.onPopupSetting(ePopupMenu.POPUP_NTF_INVITE_MSG);
		}
	}

	/// <summary>
	/// Declines a pending invitation, leaves the room and goes back to the single game.
	/// </summary>
	public void OnLeaveRoom()
	{
		if(mIncomingInvitation != null)
		{
			RealTime.DeclineInvitation(mIncomingInvitation.InvitationId);
			mIncomingInvitation = null;
		}
		RealTime.LeaveRoom();
		Constants.currentNetState = eNetState.NET_NONE;
		Constants.gameType = eGameType.GAME_SINGLE;
		percent = 0f;
		isMyStart = false;
		isOtherStart = false;
	}
	#endregion

	#region room
	public void OnRoomSetupProgress(float progress)
	{
		percent = progress;
	}

	/// <summary>
	/// Joined: the smaller participant id hosts, and this player's totals go to the other.
	/// </summary>
	public void OnRoomConnected(bool success)
	{
		if(!success)
		{
			percent = 0f;
			myGui.onPopupSetting(ePopupMenu.POPUP_NTF_CREATE_ROOM_FAIL);
			return;
		}
		Constants.currentNetState = eNetState.NET_CONNECTED;
		gameInfoList.Clear();
		CreateParticipantList();
		Constants.isHost = gameInfoList[0].isMe;
	}

	public void OnPeersDisconnected(string[] participantIds)
	{
		percent = 0f;
		myGui.onPopupSetting(ePopupMenu.POPUP_NTF_LEAVEROOM);
	}

	/// <summary>
	/// Brings gameInfoList in line with the room's players in id order, this player's totals fresh,
	/// and sends those totals to the other.
	/// </summary>
	public void CreateParticipantList()
	{
		List<PlayerGameInfo> list = new List<PlayerGameInfo>();
		foreach(Participant participant in RealTime.GetConnectedParticipants())
		{
			PlayerGameInfo info = gameInfoList.Find(p => p.Id == participant.ParticipantId);
			if(info == null)
			{
				info = new PlayerGameInfo();
				info.Id = participant.ParticipantId;
				info.name = participant.DisplayName;
			}
			info.isMe = participant.ParticipantId == RealTime.GetSelf().ParticipantId;
			if(info.isMe)
			{
				info.win = Constants.winCount;
				info.coin = Constants.coinCount;
			}
			list.Add(info);
		}
		gameInfoList = list;
		Send(eMessage.MSG_CONNECTED + "|" + Constants.winCount + "|" + Constants.coinCount);
	}

	public void OnRoomStartGame()
	{
		RequestStart(eMessage.MSG_GAME_JOIN);
	}

	public void OnRequestReGame()
	{
		RequestStart(eMessage.MSG_GAME_REGAME);
	}

	private void RequestStart(int type)
	{
		string message = type + "|" + Constants.multiBirdSkin;
		if(Constants.isHost)
		{
			Constants.MakeMap();
			message += "|" + Constants.multiPlayMap;
		}
		isMyStart = true;
		Send(message);
	}

	/// <summary>
	/// Both pressed start: the race's ready screen, as a single game's start does it.
	/// </summary>
	private void StartRace()
	{
		isMyStart = false;
		isOtherStart = false;
		isMyReady = false;
		isOtherReady = false;
		isMyResult = false;
		isOtherResult = false;
		pipeTime = PIPE_CREATE_TIME;
		Constants.currentMapFocus = 0;
		Constants.gameType = eGameType.GAME_MULTIPLAY;
		myGui.onPopupSetting(ePopupMenu.POPUP_NONE);
		myGameMgr.SetGameState(eGameState.GAME_PAUSE);
		myGameMgr.InitGame();
		myGameMgr.StopAllCoroutines();
	}
	#endregion

	#region race
	public void OnGameReady()
	{
		if(isMyReady)
		{
			return;
		}
		isMyReady = true;
		Send(eMessage.MSG_GAME_READY.ToString());
		CountDown();
	}

	/// <summary>
	/// The host starts the countdown on both sides once both are ready.
	/// </summary>
	private void CountDown()
	{
		if(Constants.isHost && isMyReady && isOtherReady)
		{
			isMyReady = false;
			isOtherReady = false;
			Send(eMessage.MSG_GAME_START.ToString());
			myGameMgr.StartCoroutine("OnGameStart_coroutine");
		}
	}

	public void SendMessageToAll(int type, int score, bool live, float gameTime, float y)
	{
		PlayerGameInfo me = gameInfoList.Find(p => p.isMe);
		me.point = score;
		me.live = live;
		me.touchGameTime = gameTime;
		me.currentY = y;
		Send(type + "|" + me.ToInfoString());
	}

	/// <summary>
	/// This side's race is over and the other side learns it. The result screen opens once both
	/// sides have sent theirs: the loser's first, the winner's after WinResult.
	/// </summary>
	public void OnResultGame()
	{
		isMyResult = true;
		Send(eMessage.MSG_GAME_RESULT.ToString());
		ShowResult();
	}

	private void ShowResult()
	{
		if(isMyResult && isOtherResult)
		{
			isMyResult = false;
			isOtherResult = false;
			myGameMgr.SetGameState(eGameState.GAME_RESULT);
		}
	}

	public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
	{
		string message = Encoding.UTF8.GetString(data);
		string[] arr = message.Split(new char[] { '|' });
		int index = gameInfoList.FindIndex(p => p.Id == senderId);

		switch(int.Parse(arr[0]))
		{
		case eMessage.MSG_CONNECTED:
			gameInfoList[index].ToResultInfoClass(message);
			if(Constants.gameState == eGameState.GAME_READY)
			{
				myGui.onPopupSetting(ePopupMenu.POPUP_NTF_ROOM_GAME);
			}
			else if(Constants.gameState == eGameState.GAME_RESULT)
			{
				myGui.resultMultiMenu.setupPlayer(gameInfoList);
			}
			break;
		case eMessage.MSG_GAME_JOIN:
		case eMessage.MSG_GAME_REGAME:
			Constants.multiOtherBirdSkin = int.Parse(arr[1]);
			if(arr.Length > 2)
			{
				Constants.setupMap(arr[2]);
			}
			isOtherStart = true;
			break;
		case eMessage.MSG_GAME_READY:
			isOtherReady = true;
			CountDown();
			break;
		case eMessage.MSG_GAME_START:
			myGameMgr.StartCoroutine("OnGameStart_coroutine");
			break;
		case eMessage.MSG_GAME_INFO:
			gameInfoList[index].ToInfoClass(message);
			myGameMgr.OnRecvGameMessage(eMessage.MSG_GAME_INFO, index);
			break;
		case eMessage.MSG_GAME_PIPE_INFO:
			myGameMgr.OnRecvGameMessage(eMessage.MSG_GAME_PIPE_INFO);
			break;
		case eMessage.MSG_GAME_RESULT:
			isOtherResult = true;
			myGameMgr.OnRecvGameMessage(eMessage.MSG_GAME_RESULT);
			ShowResult();
			break;
		}
	}

	private void Send(string message)
	{
		RealTime.SendMessageToAll(Encoding.UTF8.GetBytes(message));
	}
	#endregion
}
