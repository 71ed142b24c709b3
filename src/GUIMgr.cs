/*
 * Drives the game's menus, popups, ads and sign-in from one Unity component, reacting to the
 * shared state held in Constants. Awake restores saved settings from PlayerPrefs, wires itself to
 * the GameManager on the main camera and to RoomConnector, activates Play Games and starts
 * sign-in. Each Update reads Constants.gameState and, gated by Constants.guiMgrSubState, runs
 * one-time setup for the ready, pause, play or result screen through onMenuSetting, which first
 * clears popups through onPopupSetting. Button handlers switch popups, call RoomConnector for
 * multiplayer rooms, or start coroutines that lock input, wait and then hand control back to
 * GameManager. Interstitial ads are earned by counters raised on each result and shown on the next
 * start or menu press.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine.SocialPlatforms;

using GooglePlayGames.BasicApi; // 구글 기본 API
using GooglePlayGames.BasicApi.Multiplayer; // 구글 멀티 API

using System;

public class GUIMgr:MonoBehaviour
{
	/// <summary>
	/// Copy of Constants.gameState taken at the top of each Update; it only selects the switch
	/// branch and is not the source of truth.
	/// </summary>
	private eGameState currentState = eGameState.NONE;
	/// <summary>
	/// Holds the level that was active when ShowResult or ShowMultiResult last built a result
	/// screen.
	/// </summary>
	private eGameLevel currentLevel = eGameLevel.NONE;

	public GameObject mainMenu;					// 옵션창
	public GameObject pauseMenu;

	public UISprite pauseReadyIcon;
	public UISprite pauseOtherReadyIcon;

	public GameObject resultMenu;				// 결과창
	public MultiResultMgr resultMultiMenu;		// 멀티 결과창
	public GameObject noticePopup;				// 팝업

	public GameObject moreGamePopup;			// 알림창

	public UIScrollBar scrollButton;			// 슬라이딩 바
	/// <summary>
	/// Last snapped slider position, one of 0, 0.2, 0.4, 0.6, 0.8 or 1, written together with
	/// scrollButton.scrollValue in Update and onDragFinished.
	/// </summary>
	private float currentScrollValue = 0f;

	// 상점
	public GameObject popupLock;
	public ShopPopupMgr popupShop;

	// 로비
	public GameObject popupLobby;				// 로비 팝업창
	public UIButton popupLobby1on3;				// 로비 - 1on3 버튼
	public UIButton popupLobby2on2;				// 로비 - 2on2 버튼
	public UIButton popupLobbyInvite;			// 로비 - 초대버튼
	public UIButton popupLobbyInBox;			// 로비 - 초대함 버튼

	// 방
	public RoomPopup popupRoom;					// 방 팝업창

	// 대기창
	public GameObject popupWait;
	public UIButton popupWaitCancel;
	public UIButton popupWaitConfirm;

	public UIBird uiBird;

	public UIButton playStopButton;

	public UISprite soundOnOffButton;

	public GameObject pauseButton;				// 일시정지 버튼
	public UISprite pauseImage;					// 일시정지 이미지

	public GameObject resultMenuText;			// 결과창 - 텍스트
	public GameObject resultMenuBack;			// 결과창 - 돌아가기 버튼
	public GameObject resultMenuRank;			// 결과창 - 랭킹보드 버튼
	public GameObject resultMenuLobby;			// 결과창 - 로비 버튼
	public GameObject resultMenuStart;			// 결과창 - 다시하기 버튼
	public GameObject resultMenuExit;			// 결과창 - 완전종료 버튼
	public GameObject resultMenuShare;			// 결과창 - 공유 버튼
	public GameObject resultMenuMain;			// 결과창 - 메인 버튼

	public GameObject mainMenuStart;			// 메인 - 스타트 버튼
	public GameObject mainMenuLockButton;		// 메인 - 잠금 버튼

	/// <summary>
	/// Becomes true only inside the successful Authenticate callback of OnSignin, and false on
	/// failure, in Start or in OnSignout; leaderboard, achievement, cloud save and lobby actions
	/// check it first.
	/// </summary>
	public bool isSignin = false;				// 구글 계정 로그인

	private bool isGameEnd = false;				// 게임 종료 여부
	/// <summary>
	/// Set when a result earns an interstitial; the next OnClickStart, OnClickMenu,
	/// OnClick_Multi_Menu or OnClick_Multi_Start shows the ad and clears it.
	/// </summary>
	private bool isFullScreenShown = false;		// 풀 스크린 광고

	private GameManager myGameMgr;				// 게임 매니저

	/// <summary>
	/// Seconds, summed in LateUpdate, that a multiplayer waiting popup has shown no connection
	/// progress; reaching 10 switches to the connect-fail popup.
	/// </summary>
	private float waittingTime;					// 2:30분 미만 접속

   // 멀티게임 종료 횟수 (0~5 게임 종료시 광고 예외처리)
   private int multiGameNotAdCount;

	private float ttime;
	/// <summary>
	/// Time.timeScale saved by OnClickPause before freezing, so the same speed is restored on
	/// resume.
	/// </summary>
	private float timeScale;

	private string lastResponse = string.Empty;
	/// <summary>
	/// Tag recording which action last opened a waiting popup ("quick start", "Invite", "InBox",
	/// "Room Ok", "Invite Ok" or "OnWaitPopupConfirm"); it is public and written just before the
	/// popup changes.
	/// </summary>
	public string waitPopupLocal = string.Empty;
	public string connectorUpdate = string.Empty;

    void Awake()
    {
		// Both branches request the same 800 by 480 window with width and height swapped by
		// Constants.HORIZON_MODE; the false argument asks for windowed mode.
		if(Constants.HORIZON_MODE)
		{
        	Screen.SetResolution(800,480,false);
		}
		else
		{
        	Screen.SetResolution(480,800,false);
		}

        // 프레임 설정
        Application.targetFrameRate = 60;

        // 화면 모드 설정
        Screen.orientation = ScreenOrientation.AutoRotation;
        // With AutoRotation, only the two portrait orientations are allowed, so the screen turns
        // between upright and upside-down portrait but never to landscape.
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;

		// 카메라에 탑재된 스크립트 참조
		myGameMgr = Camera.main.GetComponent<GameManager>();
		// Camera.main must carry a GameManager or this line throws; this component and the
		// GameManager are both handed to RoomConnector here, before any multiplayer call can reach
		// the connector.
		myGameMgr.setDelegate(this);
        RoomConnector.Instance.setDelegate(myGameMgr, this);

        // Restores persisted settings into the shared Constants fields; each GetInt default
        // applies on first launch, for example sound starts at 2 and the level at enum value 1.
        Constants.multiBirdSkin = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_SELECT_BIRD_KEY, 0);
        Constants.isNoticePopup = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_NOTICE_KEY, 0);
        Constants.isAdView = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_HOME_AD_KEY, 0);
        Constants.isNewGame = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_NEW_GAME_KEY, 0);
        Constants.isLoginHistory = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_LOGIN_KEY, 0);
        Constants.gameLevel = (eGameLevel)PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_LEVEL_KEY, 1);
        Constants.admobInterstitialCount = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_ADMOB_KEY, 0);
        Constants.isLockBird = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_LOCK_BIRD_KEY, 0);
        Constants.isSound = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_SOUND_KEY, 2);

        // The sound setting has three display states: 2 shows Sound_on2, 1 shows Sound_on1 and any
        // other value shows Sound_off, the same mapping OnClickSound uses.
        if (Constants.isSound == 2)
        {
            soundOnOffButton.spriteName = "Sound_on2";
        }
        else
        {
            if (Constants.isSound == 1)
            {
                soundOnOffButton.spriteName = "Sound_on1";
            }
            else
            {
                soundOnOffButton.spriteName = "Sound_off";
            }
        }

        // A nonzero isLockBird, which OnClick_Rate_Rate stores as 1, hides the main menu lock
        // button on every later launch.
        if (Constants.isLockBird > 0)
        {
            mainMenuLockButton.SetActive(false);
        }

            // 구글 로그인
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
            // Play Games is activated as the Social platform before OnSignin calls
            // Social.localUser.Authenticate at the end of Awake, so this order must be kept.
            GooglePlayGames.PlayGamesPlatform.Activate();

		// 배너 광고
		AdMobPlugin.CreateBannerView("YOUR_BANNER_AD_UNIT_ID", AdMobPlugin.AdSize.SmartBanner, false);
		// The banner is created and requested once here; Update hides it when a game is paused and
		// shows it again on results.
		AdMobPlugin.RequestBannerAd(false);

		// 코인, 승리 횟수 저장
		Constants.winCount = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_WIN_KEY, 0);
		Constants.coinCount = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_COIN_KEY, 0);

		// Sign-in starts from Awake, which opens the login popup immediately; the popup closes
		// when the authentication callback fires.
		OnSignin();
	}

	void Start()
	{
		currentState = eGameState.NONE;
		// Resetting the sub-state to 0 lets Update run the one-time setup for whichever state it
		// reads first.
		Constants.guiMgrSubState = 0;
		isSignin = false;

		if (scrollButton != null)
		{
			// The drag handler is attached only when none is assigned, so an existing handler is
			// kept and never doubled.
			if (scrollButton.onDragFinished == null)
			{
				scrollButton.onDragFinished = onDragFinished;
			}
		}

		// Runs after this object's Awake has already read its PlayerPrefs values into Constants.
		Constants.LoadLocalData();

	}
	void Update()
	{
        if (myGameMgr != null)
        {
            // The state is read from Constants every frame rather than kept in this class, so this
            // switch only reacts to changes made by other code.
            currentState = Constants.gameState;

            switch (currentState)
            {
                case eGameState.GAME_READY:
                    // Each state's setup runs once: it executes only while
                    // Constants.guiMgrSubState is 0 and then increments it, so later frames in the
                    // same state skip it until the counter is set back to 0.
                    if (Constants.guiMgrSubState == 0)
                    {
                        onMenuSetting(eMenuState.MENU_MAIN);

                        pauseButton.SetActive(false);

                        if (scrollButton != null)
                        {
                            scrollButton.gameObject.SetActive(true);
                            // The slider is placed for the main menu here; ShowResult moves it to
                            // y -100 for the result screen.
                            scrollButton.transform.localPosition = new Vector3(-175, -115, 0);

                            // Maps the saved level to one of six evenly spaced slider stops, 0,
                            // 0.2, 0.4, 0.6, 0.8 and 1; any other level lands on the last stop.
                            if (Constants.gameLevel == eGameLevel.GAME_EASY)
                            {
                                scrollButton.scrollValue = 0f;
                            }
                            else if (Constants.gameLevel == eGameLevel.GAME_NORMAL)
                            {
                                scrollButton.scrollValue = 0.2f;
                            }
                            else if (Constants.gameLevel == eGameLevel.GAME_HELL)
                            {
                                scrollButton.scrollValue = 0.4f;
                            }
                            else if (Constants.gameLevel == eGameLevel.GAME_INFERNO)
                            {
                                scrollButton.scrollValue = 0.6f;
                            }
                            else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN)
                            {
                                scrollButton.scrollValue = 0.8f;
                            }
                            else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
                            {
                                scrollButton.scrollValue = 1f;
                            }
                            else
                            {
                                scrollButton.scrollValue = 1f;
                            }

                            // The sprite is chosen from half-open ranges of the slider value, so
                            // each stop set above selects its own image; for example 0.4 fails the
                            // [0.2, 0.4) test and matches [0.4, 0.6), giving the HELL image.
                            float scrollValue = scrollButton.scrollValue;
                            currentScrollValue = scrollValue;

                            // 현재 스크롤 값을 확인하여 텍스쳐 변경
                            if (scrollValue >= 0f && scrollValue < 0.2f)
                            {
                                scrollButton.foreground.spriteName = Constants.LEVEL_EASY_IMAGE_PATH;
                            }
                            else if (scrollValue >= 0.2f && scrollValue < 0.4f)
                            {
                                scrollButton.foreground.spriteName = Constants.LEVEL_NORMAL_IMAGE_PATH;
                            }
                            else if (scrollValue >= 0.4f && scrollValue < 0.6f)
                            {
                                scrollButton.foreground.spriteName = Constants.LEVEL_HELL_IMAGE_PATH;
                            }
                            else if (scrollValue >= 0.6f && scrollValue < 0.8f)
                            {
                                scrollButton.foreground.spriteName = Constants.LEVEL_INFERNO_IMAGE_PATH;
                            }
                            else if (scrollValue >= 0.8f && scrollValue < 1.0f)
                            {
                                scrollButton.foreground.spriteName = Constants.LEVEL_UPDOWN_IMAGE_PATH;
                            }
                            else
                            {
                                scrollButton.foreground.spriteName = Constants.LEVEL_UPDOWN_HELL_IMAGE_PATH;
                            }

                        }

                        Constants.guiMgrSubState++;
                    }
                    break;

                case eGameState.GAME_PAUSE:
                    if (Constants.guiMgrSubState == 0)
                    {
                        // Entering pause creates the full-screen ad view and requests an ad, which
                        // ShowFullScreenBannerView displays later once a result has set
                        // isFullScreenShown; the banner stays hidden while paused.
                        pauseButton.SetActive(false);

                        AdMobPlugin.CreateFullScreenBannerView("YOUR_INTERSTITIAL_AD_UNIT_ID");
                        AdMobPlugin.RequestFullScreenBannerAd(false);
                        AdMobPlugin.HideBannerView();

                        onMenuSetting(eMenuState.MENU_PAUSE);

                        Constants.guiMgrSubState++;
                    }
                    break;

                case eGameState.GAME_PLAY:
                    if (Constants.guiMgrSubState == 0)
                    {
                        // Play hides every menu and popup through MENU_NONE and shows the in-game
                        // pause button.
                        pauseButton.SetActive(true);
                        onMenuSetting(eMenuState.MENU_NONE);
                        Constants.guiMgrSubState++;
                    }
                    break;

                case eGameState.GAME_RESULT:
                    if (Constants.guiMgrSubState == 0)
                    {
                        pauseButton.SetActive(false);

                        AdMobPlugin.ShowBannerView();

                        // Each result adds a per-level amount to the interstitial counter: 22 for
                        // EASY, UPDOWN and UPDOWN_HELL, 19 for NORMAL, 15 for HELL and INFERNO,
                        // and 12 for any other level; ShowResult or ShowMultiResult adds a score
                        // bonus later in the same frame.
                        if (Constants.gameLevel == eGameLevel.GAME_EASY)
                        {
                            Constants.admobInterstitialCount += 22;
                        }
                        else if (Constants.gameLevel == eGameLevel.GAME_NORMAL)
                        {
                            Constants.admobInterstitialCount += 19;
                        }
                        else if (Constants.gameLevel == eGameLevel.GAME_HELL)
                        {
                            Constants.admobInterstitialCount += 15;
                        }
                        else if (Constants.gameLevel == eGameLevel.GAME_INFERNO)
                        {
                            Constants.admobInterstitialCount += 15;
                        }
                        else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN)
                        {
                            Constants.admobInterstitialCount += 22;
                        }
                        else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
                        {
                            Constants.admobInterstitialCount += 22;
                        }
                        else
                        {
                            Constants.admobInterstitialCount += 12;
                        }

                        // Multiplayer results count a win when the multiplayer result screen
                        // reports one, and they use their own ad pacing instead of the 130
                        // threshold.
                        if (Constants.gameType == eGameType.GAME_MULTIPLAY)
                        {
                            if (resultMultiMenu != null)
                            {
                                if (resultMultiMenu.getWin() == true)
                                {
                                    Constants.winCount += 1;
                                }
                            }

                            /*********************/
                            /* Multi Game Skipper*/
                            /*********************/
                            // 멀티 게임은 기본적으로 5번당 1번 전면 광고 노출
                            if (multiGameNotAdCount >= 5)
                            {
                                // Starting from 0 after a lobby action, results one to five raise
                                // the counter to 5 and the sixth result lands here, sets the flag
                                // and clears both counters.
                                Constants.admobInterstitialCount = 0;
                                isFullScreenShown = true;
                                multiGameNotAdCount = 0;
                            }
                            else
                            {
                                multiGameNotAdCount++;
                            }

                        }
                        else
                        {
                            // 광고 카운트 : 130 이상이면 게임 종료 전 발생하도록 설정
                            if (Constants.admobInterstitialCount >= 130)
                            {
                                // Single-player trace with scores under 50, which add no bonus: an
                                // EASY player gains 22 per result, so after five results the
                                // counter is 110 and after six it is 132, which passes 130, sets
                                // the flag and restarts the counter at 0.
                                isFullScreenShown = true;

                                Constants.isAdView += 1;
                                PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_HOME_AD_KEY, Constants.isAdView);

                                // isAdView is stored after each threshold hit; once it reaches 3
                                // the stored value is written as 0, while the in-memory
                                // Constants.isAdView keeps its count.
                                if (Constants.isAdView >= 3)
                                {
                                    PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_HOME_AD_KEY, 0);
                                }

                                Constants.admobInterstitialCount = 0;
                            }
                        }

                        Constants.SaveLocalData();

                        // The cloud copy of Constants.getUserInfo is saved only while signed in;
                        // otherwise the local save above is the only one.
                        if (isSignin == true)
                        {
                            CloudSave.Instance.SaveState(CloudSave.DataType.DataType_UserInfo, Constants.getUserInfo());
                        }

                        onMenuSetting(eMenuState.MENU_RESULT);

                        Constants.guiMgrSubState++;
                    }
                    break;
            }
        }

        if (Constants.gameType == eGameType.GAME_MULTIPLAY)
        {
            // In multiplayer the connector is pumped every frame, even when no GameManager was
            // found.
            RoomConnector.Instance.ConnectorUpdate();
        }
	}

    void LateUpdate()
    {
        if (Constants.gameType == eGameType.GAME_MULTIPLAY)
        {
            // Only the two waiting popups and the incoming-invite popup are timed; any other popup
            // resets the timer to 0 on the next frame.
            if (Constants.currentPopup == ePopupMenu.POPUP_NTF_1ON1_WAITTING ||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_WAITTING ||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_MSG)
            {
                // Any progress above 0 in RoomConnector.percent resets the timer, so the 10
                // seconds count only a stall with no progress at all; smoothDeltaTime is smoothed
                // and scaled, so the limit is roughly ten seconds of frame time.
                if (RoomConnector.Instance.percent <= 0f)
                {
                    waittingTime += Time.smoothDeltaTime;
                    if (waittingTime >= 10.0f)
                    {
                        onPopupSetting(ePopupMenu.POPUP_NTF_CREATE_ROOM_FAIL);
                        this.waittingTime = 0f;
                    }
                }
                else
                {
                    this.waittingTime = 0f;
                }
            }
            else
            {
                waittingTime = 0.0f;
            }
        }

    }

	/// <summary>
	/// Switches the single popup recorded in Constants.currentPopup; each branch sets all five
	/// popup groups explicitly so nothing from an earlier popup stays visible, and then locks or
	/// unlocks the menu colliders behind it.
	/// </summary>
	public void onPopupSetting(ePopupMenu state)
	{
		// The label animations stop first so a running coroutine cannot overwrite the new popup's
		// text; stopping by name works only because they are started with the string form of
		// StartCoroutine.
		StopCoroutine("AnimationText_WaitPlayer");
		StopCoroutine("AnimationText_Login");

		// Requesting the popup that is already recorded leaves every panel as it is.
		if (Constants.currentPopup != state)
		{
			Constants.currentPopup = state;

			// POPUP_NONE and any unlisted value hide everything and unlock the menus; every other
			// branch locks them, so only the popup receives taps.
			if (Constants.currentPopup == ePopupMenu.POPUP_NONE)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(false);
				popupRoom.hideAll();

				unLockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_RATE)
			{
				popupLock.SetActive(true);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(false);
				popupRoom.hideAll();
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_LOBBY)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(true);
				popupShop.HideAll();
				popupWait.SetActive(false);
				popupRoom.hideAll();

                // Opening the lobby always disables the 1on3 and 2on2 buttons; nothing in this
                // class enables them again.
                popupLobby1on3.isEnabled = false;
                popupLobby2on2.isEnabled = false;

				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_SHOP)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.ShowAll();
				popupWait.SetActive(false);
				popupRoom.hideAll();
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_NTF_1ON1_WAITTING || Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_WAITTING)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(true);
				popupRoom.hideAll();
				
				// The label is set at once and the same text goes to AnimationText_WaitPlayer,
				// which then alternates it with a trailing "..." every half second.
				if (Constants.currentPopup == ePopupMenu.POPUP_NTF_1ON1_WAITTING)
				{
					popupWait.GetComponentInChildren<UILabel>().text = "Waiting for New Challanger";
					StartCoroutine("AnimationText_WaitPlayer", "Waiting for New Challanger");
				}
				else
				{
					popupWait.GetComponentInChildren<UILabel>().text = "Waiting for Friend";
					StartCoroutine("AnimationText_WaitPlayer", "Waiting for Friend");
				}
				
				// In waiting states only Cancel is usable; invitation messages enable both
				// buttons, and the notices that end a session enable only Confirm.
				popupWaitCancel.isEnabled = true;
				popupWaitConfirm.isEnabled = false;
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_MSG || Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_DECLINE_MSG)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(true);
				popupRoom.hideAll();

				// The inviter name falls back to "Someone" when the incoming invitation has no
				// inviter or no display name; mIncomingInvitation itself must be set before these
				// popups open.
				string inviterName = "Someone";

				if (RoomConnector.Instance.mIncomingInvitation.Inviter != null)
				{
					if (RoomConnector.Instance.mIncomingInvitation.Inviter.DisplayName != null)
					{
						inviterName = RoomConnector.Instance.mIncomingInvitation.Inviter.DisplayName;
					}
				}

				if (Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_MSG)
				{
					popupWait.GetComponentInChildren<UILabel>().text = inviterName + " is challenging you to a race!";
					StartCoroutine("AnimationText_WaitPlayer", inviterName + " is challenging you to a race!");
				}
				else
				{
					popupWait.GetComponentInChildren<UILabel>().text = inviterName + " declined invitation.";
					StartCoroutine("AnimationText_WaitPlayer", inviterName + " declined invitation.");
				}

				popupWaitCancel.isEnabled = true;
				popupWaitConfirm.isEnabled = true;
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_NTF_CONTINUE)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(true);
				popupRoom.hideAll();

				popupWait.GetComponentInChildren<UILabel>().text = "Coming Soon!";
				popupWaitCancel.isEnabled = true;
				popupWaitConfirm.isEnabled = false;
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_NTF_LOGIN)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(true);
				popupRoom.hideAll();

				popupWait.GetComponentInChildren<UILabel>().text = "Login...";
				// The login label is animated by AnimationText_Login, which ends by itself once
				// the popup changes, for example when the authentication callback sets POPUP_NONE.
				StartCoroutine("AnimationText_Login");

				popupWaitCancel.isEnabled = true;
				popupWaitConfirm.isEnabled = false;
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_NTF_LEAVEROOM)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(true);
				popupRoom.hideAll();

				popupWait.GetComponentInChildren<UILabel>().text = "Player left the room.";
				popupWaitCancel.isEnabled = false;
				popupWaitConfirm.isEnabled = true;
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_NTF_CREATE_ROOM_FAIL)
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(true);
				popupRoom.hideAll();
				popupWait.GetComponentInChildren<UILabel>().text = "Connect Fail. Plz Try Again!";
				popupWaitCancel.isEnabled = false;
				popupWaitConfirm.isEnabled = true;
				lockMenuButtons();
			}
			else if (Constants.currentPopup == ePopupMenu.POPUP_NTF_ROOM_GAME)
			{
				StopCoroutine("AnimationText_WaitPlayer");
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(false);

				// The room panel is filled from RoomConnector.gameInfoList before it is shown, so
				// that list must be ready when this popup is requested.
				popupRoom.setupPlayer(RoomConnector.Instance.gameInfoList);
				popupRoom.showAll();
				lockMenuButtons();
			}
			else
			{
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupShop.HideAll();
				popupWait.SetActive(false);
				popupRoom.hideAll();

				unLockMenuButtons();
			}
		}
	}

	/// <summary>
	/// Blocks taps on the menus behind a popup by disabling every BoxCollider under the result
	/// menu, main menu, level slider and multiplayer result menu, since NGUI buttons react only
	/// through enabled colliders. GetComponentsInChildren includes each root but skips inactive
	/// children, so colliders on inactive objects keep their state.
	/// </summary>
	private void lockMenuButtons()
	{
		Transform[] resultMenu_Ts = resultMenu.GetComponentsInChildren<Transform>();
		foreach (Transform tr in resultMenu_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = false;
				}
			}
		}

		Transform[] mainMenu_Ts = mainMenu.GetComponentsInChildren<Transform>();
		foreach (Transform tr in mainMenu_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = false;
				}
			}
		}

		Transform[] scrollButton_Ts = scrollButton.GetComponentsInChildren<Transform>();
		foreach (Transform tr in scrollButton_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = false;
				}
			}
		}

		Transform[] resultMultiMenu_Ts = resultMultiMenu.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform tr in resultMultiMenu_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Re-enables every BoxCollider under the same four hierarchies as lockMenuButtons; only active
	/// objects are visited, so colliders under objects inactive at this moment keep whatever state
	/// they had.
	/// </summary>
	private void unLockMenuButtons()
	{
		Transform[] resultMenu_Ts = resultMenu.GetComponentsInChildren<Transform>();
		foreach (Transform tr in resultMenu_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = true;
				}
			}
		}

		Transform[] mainMenu_Ts = mainMenu.GetComponentsInChildren<Transform>();
		foreach (Transform tr in mainMenu_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = true;
				}
			}
		}

		Transform[] scrollButton_Ts = scrollButton.GetComponentsInChildren<Transform>();
		foreach (Transform tr in scrollButton_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = true;
				}
			}
		}

		Transform[] resultMultiMenu_Ts = resultMultiMenu.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform tr in resultMultiMenu_Ts)
		{
			if (tr != null)
			{
				BoxCollider boxCollider = tr.GetComponent<BoxCollider>();
				if (boxCollider != null)
				{
					boxCollider.enabled = true;
				}
			}
		}
	}

	/* 메뉴 별 설정 */
	private void onMenuSetting(eMenuState state)
	{
        // Popups close on every call, even when the menu stays the same, so any state setup from
        // Update also clears an open dialog.
        onPopupSetting(ePopupMenu.POPUP_NONE);

        // Only a change of menu rebuilds the screen; each branch sets every menu object
        // explicitly.
        if (Constants.currentMenu != state)
		{
			Constants.currentMenu = state;

			// 메인 메뉴 활성화
			if (Constants.currentMenu == eMenuState.MENU_MAIN)
			{
				// The main menu branch leaves the level slider alone because the GAME_READY setup
				// in Update shows and positions it right after this call.
				mainMenu.SetActive(true);
				pauseMenu.SetActive(false);
				resultMenu.SetActive(false);
				resultMultiMenu.hideAll();

				resultMenuText.SetActive(false);
				resultMenuBack.SetActive(false);
				resultMenuRank.SetActive(false);
				resultMenuStart.SetActive(false);
				resultMenuLobby.SetActive(false);
				resultMenuExit.SetActive(false);
				resultMenuShare.SetActive(false);
				resultMenuMain.SetActive(false);

				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupWait.SetActive(false);

				playStopButton.gameObject.SetActive(false);
			}
			// 일시정지 메뉴 활성화
			else if (Constants.currentMenu == eMenuState.MENU_PAUSE)
			{
				mainMenu.SetActive(false);
				pauseMenu.SetActive(true);
				resultMenu.SetActive(false);
				resultMultiMenu.hideAll();

				resultMenuText.SetActive(false);
				resultMenuBack.SetActive(false);
				resultMenuRank.SetActive(false);
				resultMenuStart.SetActive(false);
				resultMenuLobby.SetActive(false);
				resultMenuExit.SetActive(false);
				resultMenuShare.SetActive(false);
				resultMenuMain.SetActive(false);

				scrollButton.gameObject.SetActive(false);
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupWait.SetActive(false);
				playStopButton.gameObject.SetActive(false);

                // In multiplayer the pause screen shows both ready bubbles, reset to the ready
                // sprite each time it opens.
                if (Constants.gameType == eGameType.GAME_MULTIPLAY)
                {
                    pauseReadyIcon.gameObject.SetActive(true);
                    pauseOtherReadyIcon.gameObject.SetActive(true);
                    pauseReadyIcon.spriteName = "textbuble_ready";
                    pauseOtherReadyIcon.spriteName = "textbuble_ready";
                }
                else
                {
                    pauseReadyIcon.gameObject.SetActive(false);
                    pauseOtherReadyIcon.gameObject.SetActive(false);
                }
			}
			// 결과 메뉴
			else if (Constants.currentMenu == eMenuState.MENU_RESULT)
			{
				mainMenu.SetActive(false);
				pauseMenu.SetActive(false);
				// The result branch hides everything, resultMenu included, and the started
				// coroutine reveals the pieces one by one.
				resultMenu.SetActive(false);
				resultMultiMenu.hideAll();

				resultMenuText.SetActive(false);
				resultMenuBack.SetActive(false);
				resultMenuRank.SetActive(false);
				resultMenuStart.SetActive(false);
				resultMenuLobby.SetActive(false);
				resultMenuExit.SetActive(false);
				resultMenuShare.SetActive(false);
				resultMenuMain.SetActive(false);

				scrollButton.gameObject.SetActive(false);
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupWait.SetActive(false);
				playStopButton.gameObject.SetActive(false);

				// Any game type other than GAME_SINGLE gets the multiplayer result screen.
				if (Constants.gameType == eGameType.GAME_SINGLE)
				{
					StartCoroutine(ShowResult());
				}
				else
				{
					StartCoroutine(ShowMultiResult());
				}

			}
			// 우측 그룹 메뉴 비활성화
			else
			{
				// MENU_NONE and any other menu value hide every menu, leaving only the play view.
				mainMenu.SetActive(false);
				pauseMenu.SetActive(false);
				resultMenu.SetActive(false);
				resultMultiMenu.hideAll();

				resultMenuText.SetActive(false);
				resultMenuBack.SetActive(false);
				resultMenuRank.SetActive(false);
				resultMenuStart.SetActive(false);
				resultMenuLobby.SetActive(false);
				resultMenuExit.SetActive(false);
				resultMenuShare.SetActive(false);
				resultMenuMain.SetActive(false);

				scrollButton.gameObject.SetActive(false);
				popupLock.SetActive(false);
				popupLobby.SetActive(false);
				popupWait.SetActive(false);

                if (Constants.gameType == eGameType.GAME_MULTIPLAY)
                {
                    playStopButton.gameObject.SetActive(true);
                }
                else
                {
                    playStopButton.gameObject.SetActive(false);
                }
			}
		}
	}

	/// <summary>
	/// Snaps the released level slider to the nearest of its six stops and sets Constants.gameLevel
	/// to match, with breakpoints halfway between stops. For example, a release at 0.37 passes the
	/// 0.3 test but not the 0.5 one, so it snaps to 0.4 and selects HELL, and anything above 0.9
	/// becomes UPDOWN_HELL. The slider must carry an AudioSource, played on every snap, and the
	/// choice reaches PlayerPrefs only when StartButton runs.
	/// </summary>
	void onDragFinished()
	{
		// 싱글 게임에서 레벨 조절할때만 사용
		// 멀티 게임은 사용 X
		float scrollValue = scrollButton.scrollValue;

		// EASY
		if (scrollValue <= 0.1f)
		{
			scrollButton.GetComponent<AudioSource>().Play();
			scrollButton.scrollValue = 0f;
			currentScrollValue = 0f;
			scrollButton.foreground.spriteName = Constants.LEVEL_EASY_IMAGE_PATH;
			Constants.gameLevel = eGameLevel.GAME_EASY;
		}
		// NORMAL
		else if (scrollValue > 0.1f && scrollValue <= 0.3f)
		{
			scrollButton.GetComponent<AudioSource>().Play();
			scrollButton.scrollValue = 0.2f;
			currentScrollValue = 0.2f;
			scrollButton.foreground.spriteName = Constants.LEVEL_NORMAL_IMAGE_PATH;
			Constants.gameLevel = eGameLevel.GAME_NORMAL;
		}
		// HELL
		else if (scrollValue > 0.3f && scrollValue <= 0.5f)
		{
			scrollButton.GetComponent<AudioSource>().Play();
			scrollButton.scrollValue = 0.4f;
			currentScrollValue = 0.4f;
			scrollButton.foreground.spriteName = Constants.LEVEL_HELL_IMAGE_PATH;
			Constants.gameLevel = eGameLevel.GAME_HELL;
		}
		// INFERNO
		else if (scrollValue > 0.5f && scrollValue <= 0.7f)
		{
			scrollButton.GetComponent<AudioSource>().Play();
			scrollButton.scrollValue = 0.6f;
			currentScrollValue = 0.6f;
			scrollButton.foreground.spriteName = Constants.LEVEL_INFERNO_IMAGE_PATH;
			Constants.gameLevel = eGameLevel.GAME_INFERNO;
		}
		// NEW
		else if (scrollValue > 0.7f && scrollValue <= 0.9f)
		{
			scrollButton.GetComponent<AudioSource>().Play();
			scrollButton.scrollValue = 0.8f;
			currentScrollValue = 0.8f;
			scrollButton.foreground.spriteName = Constants.LEVEL_UPDOWN_IMAGE_PATH;
			Constants.gameLevel = eGameLevel.GAME_UPDOWN;
		}
		// NEW 2
		else
		{
			scrollButton.GetComponent<AudioSource>().Play();
			scrollButton.scrollValue = 1f;
			currentScrollValue = 1f;
			scrollButton.foreground.spriteName = Constants.LEVEL_UPDOWN_HELL_IMAGE_PATH;
			Constants.gameLevel = eGameLevel.GAME_UPDOWN_HELL;
		}
	}

	/// <summary>
	/// Replaces the wait popup label directly; while AnimationText_WaitPlayer runs for a waiting or
	/// invite popup, its next half-second tick overwrites this text.
	/// </summary>
	public void setFriendName(string friendName)
	{
		popupWait.GetComponentInChildren<UILabel>().text = "     Join Game? [" + friendName + "]";
	}

	/// <summary>
	/// Blinks the wait popup label between the message and the message plus "..." every half second
	/// while one of the four wait or invite popups is current; it ends by itself when the popup
	/// changes, and onPopupSetting also stops it by name. WaitForSeconds uses scaled time, so the
	/// blinking halts while Time.timeScale is 0.
	/// </summary>
	IEnumerator AnimationText_WaitPlayer(string message)
	{
        while (Constants.currentPopup == ePopupMenu.POPUP_NTF_1ON1_WAITTING||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_WAITTING||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_MSG||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_DECLINE_MSG)
        {
            popupWait.GetComponentInChildren<UILabel>().text = message;
            yield return new WaitForSeconds(0.5f);
			popupWait.GetComponentInChildren<UILabel>().text = message + "...";
            yield return new WaitForSeconds(0.5f);
        }

		yield return -1;
	}
	
	/// <summary>
	/// Same blink for the login popup with fixed "Login" text, running only while POPUP_NTF_LOGIN
	/// is current.
	/// </summary>
	IEnumerator AnimationText_Login()
	{
		while (Constants.currentPopup == ePopupMenu.POPUP_NTF_LOGIN)
		{
			popupWait.GetComponentInChildren<UILabel>().text = "Login";
			yield return new WaitForSeconds(0.5f);
			popupWait.GetComponentInChildren<UILabel>().text = "Login...";
			yield return new WaitForSeconds(0.5f);
		}
		
		yield return -1;
	}

	IEnumerator ShowResult()
	{
        // Code before the first yield runs inside the StartCoroutine call, so the leaderboard post
        // and the score bonus happen during onMenuSetting, after Update has already checked the ad
        // threshold and saved local data.
        OnPostScoreBoard(myGameMgr.GetScore());

		currentLevel = Constants.gameLevel;
		// The bonus is 10 counter points per full 50 points of score with integer division; a
		// score of 137 gives 137 / 50 = 2 and adds 20.
		int addPoint = myGameMgr.GetScore() / 50;
		Constants.admobInterstitialCount += (addPoint * 10);

		// The pieces appear 0.3 seconds apart: panel, text, back button, slider and finally the
		// action buttons, about 1.5 seconds in all.
		yield return new WaitForSeconds(0.3f);
		resultMenu.SetActive(true);

		yield return new WaitForSeconds(0.3f);
		resultMenuText.SetActive(true);

		yield return new WaitForSeconds(0.3f);
		resultMenuBack.SetActive(true);

		yield return new WaitForSeconds(0.3f);
		scrollButton.gameObject.SetActive(true);
		// The level slider is shown again on the result screen, at y -100 instead of the main
		// menu's -115.
		scrollButton.transform.localPosition = new Vector3(-175, -100, 0);

		yield return new WaitForSeconds(0.3f);
		resultMenuRank.SetActive(true);
		resultMenuStart.SetActive(true);
		resultMenuExit.SetActive(true);
		resultMenuMain.SetActive(true);

		resultMenuShare.SetActive(true);
		resultMenuLobby.SetActive(true);

		// 데이터 저장
		myGameMgr.SaveScore();
		// Yielding a plain value only waits one frame before the coroutine ends; the score is
		// saved just before, after all buttons are visible.
		yield return -1;
	}

	IEnumerator ShowMultiResult()
	{
		currentLevel = Constants.gameLevel;
		// Multiplayer results get the same score bonus as single-player ones.
		int addPoint = myGameMgr.GetScore() / 50;
		Constants.admobInterstitialCount += (addPoint * 10);

		// The participant list is rebuilt before setupPlayer reads gameInfoList 0.3 seconds later;
		// the result panel then shows its top, middle and bottom parts at 0.3-second steps.
		RoomConnector.Instance.CreateParticipantList();

		yield return new WaitForSeconds(0.3f);
		resultMultiMenu.setupPlayer(RoomConnector.Instance.gameInfoList);
		resultMultiMenu.showTop();

		yield return new WaitForSeconds(0.3f);
		resultMultiMenu.showMiddle();

		yield return new WaitForSeconds(0.3f);
		resultMultiMenu.showBottom();
		yield return -1;
	}

	/* 버튼 별 기능 */

	// 싱글 게임 시작 버튼
	IEnumerator StartButton(float delay)
	{
		// Locking the menus for the whole delay keeps taps from reaching them until the new game
		// has been set up; the delay is 1.5 seconds after an interstitial and 0 otherwise.
		lockMenuButtons();

		yield return new WaitForSeconds(delay);
		// The level chosen on the slider is persisted only here, when a single game starts.
		PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_LEVEL_KEY, (int)Constants.gameLevel);

		// 싱글게임으로 시작
		Constants.gameType = eGameType.GAME_SINGLE;

		// The new game is put in GAME_PAUSE before InitGame runs, and coroutines left on
		// GameManager from the previous round are stopped after it.
		myGameMgr.SetGameState(eGameState.GAME_PAUSE);
		myGameMgr.InitGame();
		myGameMgr.StopAllCoroutines();
		unLockMenuButtons();
		yield return -1;
	}

	// 메뉴 버튼
	IEnumerator MenuButton(float delay)
	{
		// Same lock, wait and unlock pattern as StartButton; after the delay it closes popups,
		// leaves the multiplayer room if there is one and asks GameManager for GAME_READY.
		lockMenuButtons();

		yield return new WaitForSeconds(delay);
		onPopupSetting(ePopupMenu.POPUP_NONE);

		if (Constants.gameType == eGameType.GAME_MULTIPLAY)
		{
			RoomConnector.Instance.OnLeaveRoom();
		}

		if (myGameMgr != null)
		{
			myGameMgr.SetGameState(eGameState.GAME_READY);
		}

		unLockMenuButtons();
		yield return -1;
	}

	// 구글 - 개발자 사이트 연결
	public void OnClick_Main_More()
	{
		// The more-games popup is hidden, when it is assigned, before the store listing opens.
		if (moreGamePopup != null)
		{
			moreGamePopup.SetActive(false);
		}
		Application.OpenURL("market://details?id=com.zalmevel.bird3d");
	}

	// 웹페이지 연결
	public void OnClick_Main_Web()
	{
		Application.OpenURL("http://www.bird3d.example/");
	}

	// 구글 - 플레이 스토어로 연결
	public void OnClick_Main_Rate()
	{
		Application.OpenURL("market://details?id=com.zalmevel.bird3d");
	}

	// 새 새 잠금
	public void OnClick_Main_Lock()
	{
		// The lock button opens the rate popup; rating through OnClick_Rate_Rate is what clears
		// the lock.
		onPopupSetting(ePopupMenu.POPUP_RATE);
	}

	// 상점
	public void OnClick_Main_Shop()
	{
		onPopupSetting (ePopupMenu.POPUP_SHOP);
	}
	
	// 로그인 상태면 로비 팝업, 아니면 로그인
	public void OnClickLobby()
	{
		// Without sign-in the lobby button starts authentication instead, and the lobby opens on a
		// later tap.
		if (isSignin == true)
		{
			onPopupSetting(ePopupMenu.POPUP_LOBBY);
		}
		else
		{
			OnSignin();
		}

	}

	// 구글 랭킹 보드 출력
	public void OnClickRank()
	{
		if (isSignin == true)
		{
            UnityEngine.Social.ShowLeaderboardUI();
        }
		else
		{
			OnSignin();
		}
	}

	// 게임 시작 버튼 ( 게임오버 후 [다시하기] 버튼 또는 처음 시작 )
	public void OnClickStart()
	{
        if (myGameMgr != null)
        { 
            // When a result earned an interstitial, it is shown first and the start waits 1.5
            // seconds; clearing the flag means the ad appears once per earned threshold.
            if (isFullScreenShown == true)
            {
                AdMobPlugin.ShowFullScreenBannerView();
                isFullScreenShown = false;
                StartCoroutine(StartButton(1.5f));
            }
            else
            {
                StartCoroutine(StartButton(0f));
            }
        }
    }

    // 일시 정지 버튼
    public void OnClickPause()
    {
        // A scale of 0 counts as paused and restores the saved scale; any other scale is saved and
        // replaced by 0. While paused, the WaitForSeconds delays in this class's coroutines also
        // stop.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = timeScale;
            pauseImage.gameObject.SetActive(false);
        }
        else
        {
            timeScale = Time.timeScale;

            Time.timeScale = 0.0f;
            pauseImage.gameObject.SetActive(true);
        }
    }

    public void OnClickStop()
	{
		// Leaves a game at once with no ad check: popups close, a multiplayer room is left, the
		// score display is hidden and GameManager is asked for GAME_READY.
		onPopupSetting(ePopupMenu.POPUP_NONE);
		
		if (Constants.gameType == eGameType.GAME_MULTIPLAY)
		{
			RoomConnector.Instance.OnLeaveRoom();
		}

		if (myGameMgr != null)
		{
            // myGameMgr.scoreManager must carry a ScoreMgr component here.
            myGameMgr.scoreManager.GetComponent<ScoreMgr>().isVisibleFalse();
			myGameMgr.SetGameState(eGameState.GAME_READY);
		}
	}

    // 사운드
    public void OnClickSound()
    {
        // Cycles the setting from 2 to 1, from 1 to SOUND_OFF and from SOUND_OFF back to 2, and
        // any other value goes to 2; setting 1 or off stops the music and setting 2 starts one of
        // two tracks. The button sprite changes only when a GameManager exists, while the new
        // value is always saved.
        if (Constants.isSound == 1)
        {
            Constants.isSound = eSoundOnOff.SOUND_OFF;
            if(myGameMgr != null)
            {
                myGameMgr.OnStopSound();
                soundOnOffButton.spriteName = "Sound_off";
            }
        }
        else if (Constants.isSound == eSoundOnOff.SOUND_OFF)
        {
            Constants.isSound = 2;
            if (myGameMgr != null)
            {
                // Range(0, 100) returns 0 to 99, so values 0 to 50 pick BGM_0, giving it 51
                // chances in 100 against 49 for BGM_1.
                int randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue <= 50)
                {
                    myGameMgr.OnPlaySound(GameManager.MainSound.BACKGROUND_BGM_0);
                }
                else
                {
                    myGameMgr.OnPlaySound(GameManager.MainSound.BACKGROUND_BGM_1);
                }
                soundOnOffButton.spriteName = "Sound_on2";
            }
        }
        else if (Constants.isSound == 2)
        {
            Constants.isSound = 1;
            if (myGameMgr != null)
            {
                myGameMgr.OnStopSound();
                soundOnOffButton.spriteName = "Sound_on1";
            }
        }
        else
        {
            Constants.isSound = 2;
            if (myGameMgr != null)
            {
                int randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue <= 50)
                {
                    myGameMgr.OnPlaySound(GameManager.MainSound.BACKGROUND_BGM_0);
                }
                else
                {
                    myGameMgr.OnPlaySound(GameManager.MainSound.BACKGROUND_BGM_1);
                }
                soundOnOffButton.spriteName = "Sound_on2";
            }
        }

        PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_SOUND_KEY, Constants.isSound);
    }

	// 멀티 게임 시작 버튼
	public void OnClick_Multi_Start()
	{
        // A pending interstitial takes this tap: the ad is shown and the flag cleared but no
        // rematch is requested, so a second tap is needed to request it.
        if (isFullScreenShown == true)
        {
            AdMobPlugin.ShowFullScreenBannerView();
            isFullScreenShown = false;
        }
        else
        {
            onPopupSetting(ePopupMenu.POPUP_NTF_1ON1_WAITTING);		// process dialog 대신
		
		    // The waiting popup opens before the request, so LateUpdate's 10-second timeout
		    // already watches it.
		    RoomConnector.Instance.OnRequestReGame();
        }
	}

	// 메뉴 버튼
	public void OnClickMenu()
	{
        if (isFullScreenShown == true)
        {
            AdMobPlugin.ShowFullScreenBannerView();
            isFullScreenShown = false;
            StartCoroutine(MenuButton(1.5f));
        }
        else
        {
            StartCoroutine(MenuButton(0f));
        }
	}

	// 멀티게임 - 메뉴 버튼
	public void OnClick_Multi_Menu()
	{
        if (isFullScreenShown == true)
        {
            AdMobPlugin.ShowFullScreenBannerView();
            isFullScreenShown = false;
            StartCoroutine(MenuButton(1.5f));
        }
        else
        {
            StartCoroutine(MenuButton(0f));
        }
	}

	// 멀티게임 - 로비 버튼
	public void OnClick_Multi_Lobby()
	{
        // The lobby button on the multiplayer result behaves exactly like its menu button,
        // including the interstitial check.
        OnClick_Multi_Menu();
	}

    // 페이스북 공유
    public void OnClick_Result_FB()
    {

    }

	// 게임 종료
	public void OnClickExit()
	{

		// isGameEnd is forced true, so every call saves the interstitial counter, which Awake
		// reads back on the next launch, and then quits.
		if (isGameEnd == false)
		{
				isGameEnd = true;
		}

		if (isGameEnd == true)
		{
			PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_ADMOB_KEY, Constants.admobInterstitialCount);

			Process proc = Process.GetCurrentProcess();
			ProcessThreadCollection threads = proc.Threads;

			foreach (ProcessThread item in threads)
			{
				item.Dispose();
			}

			Application.Quit();
		}
	}

	// 공지 팝업 클릭
	public void OnClick_Ntf_Close()
	{
		noticePopup.SetActive(false);
	}

	// 공지 팝업 클릭
	public void OnClick_Ntf_Link()
	{
		noticePopup.SetActive(false);
		Application.OpenURL("market://details?id=com.zalmevel.bird3d");
	}

	// 방 팝업 - 상점
	public void OnClick_Room_Shop()
	{

	}

	// 방 팝업 - 닫기
	public void OnClick_Room_Close()
	{
		onPopupSetting(ePopupMenu.POPUP_NONE);

		// Closing the room popup also leaves the room through RoomConnector.
		RoomConnector.Instance.OnLeaveRoom();
	}

	// 방 팝업 - 게임시작
	public void OnClick_Room_Start()
	{
		// The start request goes out before the waiting popup appears, with the action tagged in
		// waitPopupLocal.
		RoomConnector.Instance.OnRoomStartGame();
		waitPopupLocal = "OnWaitPopupConfirm";
		onPopupSetting(ePopupMenu.POPUP_NTF_1ON1_WAITTING);
	}
	
	// 평가하기
	public void OnClick_Rate_Rate()
	{
		onPopupSetting (ePopupMenu.POPUP_NONE);

        // Rating unlocks the locked bird for good; once this value is stored, Awake hides the lock
        // button on later launches.
        Constants.isLockBird = 1;
        PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_LOCK_BIRD_KEY, 1);

        Application.OpenURL("market://details?id=com.zalmevel.bird3d");
	}

	// 로비 팝업 - 닫기
	public void OnClick_Lobby_Close()
	{
		onPopupSetting (ePopupMenu.POPUP_NONE);
	}
	
	// 로비 팝업 - 빠른시작
	public void OnClick_Lobby_QuickStart()
	{
        waitPopupLocal = "quick start";
        // Each lobby action resets the multiplayer ad counter, so pacing restarts with every new
        // matchmaking session, and opens the matching waiting popup before calling RoomConnector.
        multiGameNotAdCount = 0;
        onPopupSetting(ePopupMenu.POPUP_NTF_1ON1_WAITTING);
		
		RoomConnector.Instance.OnCreateRoom();
	}
	
	// 로비 팝업 - 초대
	public void OnClick_Lobby_Invite()
	{
        waitPopupLocal = "Invite";
        multiGameNotAdCount = 0;
        onPopupSetting(ePopupMenu.POPUP_NTF_INVITE_WAITTING);
		
		RoomConnector.Instance.OnInvitation();
	}

	// 로비 팝업 - 초대함
	public void OnClick_Lobby_InBox()
	{
        waitPopupLocal = "InBox";
        multiGameNotAdCount = 0;
        onPopupSetting(ePopupMenu.POPUP_NTF_INVITE_WAITTING);
		
		RoomConnector.Instance.OnInBox();
	}
	
	// 로비 팝업 - 상점
	public void OnClick_Lobby_Shop()
	{
		onPopupSetting (ePopupMenu.POPUP_SHOP);
	}

	public void OnClick_Lobby_1on1()
	{
	}

	// 로비 팝업 - 1on3
	public void OnClick_Lobby_1on3()
	{
	}

	// 로비 팝업 - 2on2
	public void OnClick_Lobby_2on2()
	{
	}

	// 메인화면 좌 스킨
	public void OnClick_Main_Left()
	{
		// Steps to the previous skin, wrapping from 0 to 32 across 33 skins, then keeps stepping
		// while Constants.isPurchase reports the skin unowned; from skin 0 with 32 and 31 unowned
		// it lands on 30. The loop ends only when some skin from 0 to 32 is owned.
		Constants.multiBirdSkin --;
		if(Constants.multiBirdSkin < 0)
		{
			Constants.multiBirdSkin = 32;
		}

        while (Constants.isPurchase(Constants.multiBirdSkin) == false)
        {
            Constants.multiBirdSkin--;
            if (Constants.multiBirdSkin < 0)
            {
                Constants.multiBirdSkin = 32;
            }
        }

        // Unlike the lobby version, no UIBird is updated; the choice goes only to Constants and
        // PlayerPrefs.
        PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_SELECT_BIRD_KEY, Constants.multiBirdSkin);
	}

	// 메인화면 우 스킨
	public void OnClick_Main_Right()
	{
		// Same search forward: stepping past 32 wraps to 0, and unowned skins are skipped until an
		// owned one is found.
		Constants.multiBirdSkin ++;
		if(Constants.multiBirdSkin > 32)
		{
			Constants.multiBirdSkin = 0;
		}

        while (Constants.isPurchase(Constants.multiBirdSkin) == false)
        {
            Constants.multiBirdSkin++;
            if (Constants.multiBirdSkin > 32)
            {
                Constants.multiBirdSkin = 0;
            }
        }

        PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_SELECT_BIRD_KEY, Constants.multiBirdSkin);
	}

	// 방팝업 - 좌 스킨
	public void OnClick_Lobby_Left()
	{
		// Skin changes here require uiBird, which is switched to the chosen skin before the choice
		// is saved.
		if(uiBird != null)
		{
			Constants.multiBirdSkin --;
			if(Constants.multiBirdSkin < 0)
			{
				Constants.multiBirdSkin = 32;
			}

            while (Constants.isPurchase(Constants.multiBirdSkin) == false)
            {
                Constants.multiBirdSkin--;
                if (Constants.multiBirdSkin < 0)
                {
                    Constants.multiBirdSkin = 32;
                }
            }

            uiBird.ChangeSkin(Constants.multiBirdSkin);
			PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_SELECT_BIRD_KEY, Constants.multiBirdSkin);
		}
	}

	// 방 팝업 - 우 스킨
	public void OnClick_Lobby_Right()
	{
		if(uiBird != null)
		{
			Constants.multiBirdSkin ++;
			if(Constants.multiBirdSkin > 32)
			{
				Constants.multiBirdSkin = 0;
			}

            while (Constants.isPurchase(Constants.multiBirdSkin) == false)
            {
                Constants.multiBirdSkin++;
                if (Constants.multiBirdSkin > 32)
                {
                    Constants.multiBirdSkin = 0;
                }
            }

            uiBird.ChangeSkin(Constants.multiBirdSkin);
            PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_SELECT_BIRD_KEY, Constants.multiBirdSkin);
		}
	}

	// 상점 창 - 닫기
	public void OnClick_Shop_Close()
	{
		onPopupSetting(ePopupMenu.POPUP_NONE);
	}

	// 상점 창 - 좌측 버튼
	public void OnClick_Shop_Left()
	{
	}

	// 상점 창 - 우측 버튼
	public void OnClick_Shop_Right()
	{
	}

	// [팝업형 Wait창] 대기취소 - 버튼 클릭 이벤트
	public void OnClick_Wait_Cancel()
	{
		// Cancel always closes the popup and leaves any room; only the left-room and connect-fail
		// notices also return GameManager to GAME_READY.
		if(Constants.currentPopup == ePopupMenu.POPUP_NTF_1ON1_WAITTING
		   ||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_WAITTING
		   ||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_DECLINE_MSG
		   ||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_MSG)
		{
			onPopupSetting(ePopupMenu.POPUP_NONE);
			
			RoomConnector.Instance.OnLeaveRoom();
		}
		else if(Constants.currentPopup == ePopupMenu.POPUP_NTF_LEAVEROOM
		        ||Constants.currentPopup == ePopupMenu.POPUP_NTF_CREATE_ROOM_FAIL)
		{
			onPopupSetting(ePopupMenu.POPUP_NONE);
			
			RoomConnector.Instance.OnLeaveRoom();
			if(myGameMgr != null)
			{
				myGameMgr.SetGameState(eGameState.GAME_READY);
			}
		}
		else if(Constants.currentPopup == ePopupMenu.POPUP_NTF_ROOM_GAME)
		{
			onPopupSetting(ePopupMenu.POPUP_NONE);
			
			RoomConnector.Instance.OnLeaveRoom();
		}
		else
		{
			onPopupSetting(ePopupMenu.POPUP_NONE);
			RoomConnector.Instance.OnLeaveRoom();
		}
	}
	
	// [팝업형 Wait창] 확인 - 이벤트
	public void OnClick_Wait_Confirm()
	{
		// Confirm starts the room game from POPUP_NTF_ROOM_GAME and accepts an invitation from
		// POPUP_NTF_INVITE_MSG, each switching to a waiting popup; left-room and connect-fail
		// notices return to GAME_READY, and every other popup is closed and its room left.
		if(Constants.currentPopup == ePopupMenu.POPUP_NTF_1ON1_WAITTING
		   ||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_WAITTING
		   ||Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_DECLINE_MSG)
		{
			onPopupSetting(ePopupMenu.POPUP_NONE);
			RoomConnector.Instance.OnLeaveRoom();
		}
		else if(Constants.currentPopup == ePopupMenu.POPUP_NTF_LEAVEROOM
		        ||Constants.currentPopup == ePopupMenu.POPUP_NTF_CREATE_ROOM_FAIL)
		{
			onPopupSetting(ePopupMenu.POPUP_NONE);
			
			RoomConnector.Instance.OnLeaveRoom();
			if(myGameMgr != null)
			{
				myGameMgr.SetGameState(eGameState.GAME_READY);
			}
		}
		else if(Constants.currentPopup == ePopupMenu.POPUP_NTF_ROOM_GAME)
		{
			RoomConnector.Instance.OnRoomStartGame();
			waitPopupLocal = "Room Ok";
			onPopupSetting(ePopupMenu.POPUP_NTF_1ON1_WAITTING);
		}
		else if(Constants.currentPopup == ePopupMenu.POPUP_NTF_INVITE_MSG)
		{
			RoomConnector.Instance.OnInvitationOk();
			waitPopupLocal = "Invite Ok";
			onPopupSetting(ePopupMenu.POPUP_NTF_INVITE_WAITTING);
		}
		else
		{
			onPopupSetting(ePopupMenu.POPUP_NONE);
			
			RoomConnector.Instance.OnLeaveRoom();
		}
	}
    // 구글 계정 로그인
    public void OnSignin()
    {
        // Further calls after a successful sign-in do nothing; otherwise the login popup opens at
        // once and stays until the asynchronous callback runs.
        if (isSignin == true)
        {
            return;
        }
        else
        {
                onPopupSetting(ePopupMenu.POPUP_NTF_LOGIN);
                UnityEngine.Social.localUser.Authenticate((bool success) =>
                {
                    if (success == true)
                    {
                        // Success closes the popup, records a past login, loads saved user info
                        // from cloud storage and only then marks the user as signed in.
                        onPopupSetting(ePopupMenu.POPUP_NONE);
                        PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_LOGIN_KEY, 1);
                        CloudSave.Instance.LoadState(CloudSave.DataType.DataType_UserInfo);
                        isSignin = true;
                    }
                    else
                    {
                        onPopupSetting(ePopupMenu.POPUP_NONE);
                        isSignin = false;
                    }
                });
        }
    }

    // 강제 로그 아웃
    public void OnSignout()
    {
        if (isSignin == true)
        {
            // Sign-out casts Social.Active to the Play Games platform that Awake activated.
            isSignin = false;
            ((GooglePlayGames.PlayGamesPlatform)UnityEngine.Social.Active).SignOut();
        }
    }

    // Leaderboard에 스코어 등록
    public void OnPostScoreBoard(int score)
    {
        // Zero and negative scores are never reported.
        if(score <= 0)
        {
            return;
        }

        if (isSignin == true)
        {
                // Each level posts to its own leaderboard, and a level not listed falls back to
                // the NORMAL leaderboard; the result callbacks are empty, so a failed report is
                // not retried.
                if(Constants.gameLevel == eGameLevel.GAME_EASY)
                {
                    UnityEngine.Social.ReportScore(score, "YOUR_LEADERBOARD_EASY_ID", (bool success) => {
                        if (success == true)
                        {
                        }
                        else
                        {
                        }
                    });
                }
                else if (Constants.gameLevel == eGameLevel.GAME_NORMAL)
                {
                    UnityEngine.Social.ReportScore(score, "YOUR_LEADERBOARD_NORMAL_ID", (bool success) => {
                        if (success == true)
                        {
                        }
                        else
                        {
                        }
                    });
                }
                else if (Constants.gameLevel == eGameLevel.GAME_HELL)
                {
                    UnityEngine.Social.ReportScore(score, "YOUR_LEADERBOARD_HELL_ID", (bool success) => {
                        if (success == true)
                        {
                        }
                        else
                        {
                        }
                    });
                }
                else if (Constants.gameLevel == eGameLevel.GAME_INFERNO)
                {
                    UnityEngine.Social.ReportScore(score, "YOUR_LEADERBOARD_INFERNO_ID", (bool success) => {
                        if (success == true)
                        {
                        }
                        else
                        {
                        }
                    });
                }
                else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN)
                {
                    UnityEngine.Social.ReportScore(score, "YOUR_LEADERBOARD_UPDOWN_ID", (bool success) => {
                        if (success == true)
                        {
                        }
                        else
                        {
                        }
                    });
                }

                    else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
                {
                    UnityEngine.Social.ReportScore(score, "YOUR_LEADERBOARD_UPDOWN_HELL_ID", (bool success) => {
                        if (success == true)
                        {
                        }
                        else
                        {
                        }
                    });
                }

                else
                {
                    UnityEngine.Social.ReportScore(score, "YOUR_LEADERBOARD_NORMAL_ID", (bool success) => {
                        if (success == true)
                        {
                        }
                        else
                        {
                        }
                    });
                }
        }
    }

    // Achievement 에 성공 기록 등록
    public void OnRevealingAchievement(string achievement)
    {
        if (isSignin == true)
        {
            // Reporting progress 100 marks the achievement complete; nothing is sent while signed
            // out.
            UnityEngine.Social.ReportProgress(achievement, 100, (bool success) => {
                if (success == true)
                {
                }
                else
                {
                }
            });
        }
    }

    // 랭킹보드 불러오기
    public void OnShowingLeaderboard()
    {
        if (isSignin == true)
        {
            UnityEngine.Social.ShowLeaderboardUI();
        }
    }

    // 업적 불러오기
    public void OnShowingAchievement()
    {
        if (isSignin == true)
        {
            UnityEngine.Social.ShowAchievementsUI();
        }
    }

    public void TouchShares()
    {
        // Sharing goes through the Android Java bridge: the current Unity activity is fetched and
        // passed to a static shareText method of a plugin class along with a chooser title, a
        // subject and the message, so it works only on an Android device where that class exists.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass pluginClass = new AndroidJavaClass("com.dralatra.puzzle2048.Zenberex");

        // The message carries the current score followed by store links separated by @ signs.
        string message = "My score is " + myGameMgr.GetScore().ToString() + "@ market://details?id=com.zalmevel.bird3dIOS:@ https://itunes.apple.com/us/app/idYOUR_APP_ID?l=ko&ls=1&mt=8";

        pluginClass.CallStatic("shareText", new object[] { currentActivity, "Share", "Floppy Bird 3D : Coin War", message });
    }
}
