/*
 * Runs one round after another of a side-scrolling game where the player flies through gaps, for
 * both single and multiplayer play, driven by a global state kept in Constants. Update reads that
 * state every frame: READY and PAUSE reset counters and UI, PAUSE waits for a key, PLAY eases the
 * camera, and RESULT starts a result coroutine once. CreatePipe chooses each new obstacle row from
 * the difficulty level and a running row counter, then hands the work to pooled Pipe and Pipes
 * objects; in multiplayer it runs when a server pipe message arrives. Scores, coins and per-level
 * best scores go to ScoreMgr and BigScoreMgr displays and to PlayerPrefs, and every sound effect
 * passes through OnPlaySound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{	
	private const float CAMERA_MOVE_TIME = 0.05f;
	private const float CAMERA_MOVE_POS_Y = 0.02f;
	private const float PIPE_CREATE_TIME = 1.38f;
	
	public FlappyBird myBird;
	/// <summary>
	/// The opponent's bird in multiplayer. It is only shown in the multiplayer PAUSE branch, and
	/// OnRecvGameMessage drives it from server data.
	/// </summary>
	public FlappyBird atherBird;
	
	public UISprite playCountLabel;
	public CoinRush coinsObject;
	/// <summary>
	/// Pool of single pipes for the ice, two and three skins, while woodList serves every other
	/// skin. The creators take the first entry whose isPlay is false.
	/// </summary>
	public Pipe[] pipeList;
	public Pipe[] woodList;
	/// <summary>
	/// Big obstacle rows: CreatePipes uses entries 0 to 2 for the ice, two and three skins and
	/// entries 3 to 5 for the rest, so it needs at least six entries.
	/// </summary>
	public Pipes[] pipesList;
	
	public GameObject scoreManager;
	public GameObject resultScoreManager;
	public GameObject bestScoreManager;
	public GameObject coinScoreManager;
	public GameObject resultCoinScoreManager;
	
	public Ground ground_1;
	public Ground ground_2;
	public Sky sky_1;
	public Sky sky_2;
	public Weed weed_1;
	public Weed weed_2;
	public Mountain mountain_1;
	public Mountain mountain_2;
	
	private eSkySkin currentSkySkin;
	private ePipeSkin currentPipeSkin;
	
	/// <summary>
	/// Every camera reset keeps the x and z of CAMERA_POS, and only y moves, between
	/// CAMERA_DOWN_POS_Y and CAMERA_UP_POS_Y.
	/// </summary>
	public Vector3 CAMERA_POS = new Vector3(0f, 8.8f, -56.75f);
	public float CAMERA_UP_POS_Y = 8.8f;
	public float CAMERA_DOWN_POS_Y = 5f;
	/// <summary>
	/// Target of the camera easing in PLAY: true eases toward CAMERA_UP_POS_Y, false toward
	/// CAMERA_DOWN_POS_Y.
	/// </summary>
	private bool cameraUpAction;
	
	/// <summary>
	/// Row count at which the first coin rush appears, and the spacing between later ones; with 50
	/// and 50 a rush replaces rows 50, 100, 150 and so on. OnGameStart sets these per level.
	/// </summary>
	private int coinsStartCount = 50;
	private int coinsCreateGapCount = 50;

	/// <summary>
	/// Same scheme for big obstacle rows, checked after the coin rush, so with 30 and 30 rows 30,
	/// 60 and 90 become big rows.
	/// </summary>
	private int pipesStartCount = 30;
	private int pipesCreateGapCount = 30;

	/// <summary>
	/// Row count from which single pipes may move; the row created at exactly this count always
	/// moves.
	/// </summary>
	private int movePipeStartCount = 25;

	/// <summary>
	/// Height step for the up-down levels; CreatePipe keeps it between 0 and 8 and carries it from
	/// one up-down row to the next.
	/// </summary>
	private int pipeHight = 3;				// 0 ~ 10
	/// <summary>
	/// Vertical gap for the up-down levels; it shrinks by 0.1 every fifth row down to a floor that
	/// depends on the level.
	/// </summary>
	private float pipeGap = 23f;

	private bool isPipes;			// 한번에 큰 배관만 생성시키기 위한 변수
	
	/// <summary>
	/// Coins taken this round; AddCoin also adds each coin straight into Constants.coinCount.
	/// </summary>
	private int gameCoin;
	private int gameScore;
	private int bestScore;
	/// <summary>
	/// One cached best score per level, loaded in Start and refreshed in SaveScore; ShowResult
	/// reads them to show the larger of the old best and this round's score.
	/// </summary>
	private int easyBestScore;
	private int hellBestScore;
	private int infernoBestScore;
	private int updownBestScore;
	private int updownHellBestScore;
	
	private float currentTime;
	
	public AudioSource newSound;
	public AudioSource resultSound;
	public AudioSource startSound;
	public AudioSource winSound;
	public AudioSource loseSound;
	
	public AudioSource backgroundSound_0;
	public AudioSource backgroundSound_1;
	
	/// <summary>
	/// Rows created since the last reset. Every creation path in CreatePipe adds exactly one, and
	/// the counter drives coin rush, big rows, moving pipes and coin placement.
	/// </summary>
	public int createPipeCount;
	public int sleepCount;
	
	private Transform myCameraTransform;
	private ScoreMgr myScoreMgr;
	
	private GUIMgr myGui;
	
	public enum MainSound
	{
		START = 0,
		RESULT = 1,
		NEW_SCORE,
		WIN,
		LOSE,
		BACKGROUND_BGM_0,
		BACKGROUND_BGM_1
	}
	
	/// <summary>
	/// Caches the main camera transform and the score display before Start or any other caller uses
	/// them, so Camera.main and a ScoreMgr on scoreManager must exist here.
	/// </summary>
	void Awake()
	{
		// 카메라 초기화 
		myCameraTransform = Camera.main.transform;
		
		// 스코어 매니져 
		myScoreMgr = scoreManager.GetComponent<ScoreMgr>();
	}

	/// <summary>
	/// Stores the GUI manager used for multiplayer result titles and for the sign-in check in
	/// PurchaseCoin; while it is null, those steps are skipped.
	/// </summary>
	public void setDelegate(GUIMgr gui) {
		myGui = gui;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Enters READY first so that Update's ready branch runs on the next frame and hides the
		// result UI.
		SetGameState(eGameState.GAME_READY);

		// A level with no stored best starts from 0.
		easyBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_EASY_BESTSCORE_KEY, 0);
		bestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_BESTSCORE_KEY, 0);
		hellBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_HELL_BESTSCORE_KEY, 0);
		infernoBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_INFERNO_BESTSCORE_KEY, 0);
		updownBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_UPDOWN_BESTSCORE_KEY, 0);
		updownHellBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_UPDOWN_HELL_BESTSCORE_KEY, 0);
		
		isPipes = false; 			// 한번에 큰 배관은 한줄만 나오도록 
		
		createPipeCount = 0;
		sleepCount = 0;
		
		if(Constants.isSound == 2)
		{
			// background sound
			int soundValue = Random.Range(0, 100);
			if(soundValue <= 50) {
				OnPlaySound(MainSound.BACKGROUND_BGM_0);
			} else {
				OnPlaySound(MainSound.BACKGROUND_BGM_1);
			}
		}
		
		// Resets this round's score and coins, places the camera and picks random sky and pipe
		// skins.
		InitGame();
	}

	/// <summary>
	/// 게임 시작 세팅
	/// </summary>
	public void OnGameStart()
	{
		// Hides the ready sprite, sets the row-generation thresholds for the chosen mode, spawns
		// the first row in single play, clears the shown score and then switches to PLAY.
		playCountLabel.gameObject.SetActive(false);
		
		// The up-down levels only reset height and gap, because their rows go through
		// CreateUpDownSinglePipe, which never reads the count thresholds.
		if(Constants.gameType == eGameType.GAME_SINGLE)
		{
			if(Constants.gameLevel == eGameLevel.GAME_EASY)
			{							// 초보자 
				coinsStartCount = 50;
				coinsCreateGapCount = 50;
				pipesStartCount = 30;
				pipesCreateGapCount = 30;
				
				movePipeStartCount = 25;
			}
			else if(Constants.gameLevel == eGameLevel.GAME_NORMAL)
			{						// 보통  
				coinsStartCount = 50;
				coinsCreateGapCount = 50;
				pipesStartCount = 30;
				pipesCreateGapCount = 30;
				
				movePipeStartCount = 25;
			}
			else if(Constants.gameLevel == eGameLevel.GAME_HELL)
			{						// 지옥 
				coinsStartCount = 25;
				coinsCreateGapCount = 25;
				pipesStartCount = 30;
				pipesCreateGapCount = 30;
				movePipeStartCount = 25;
			}
			else if(Constants.gameLevel == eGameLevel.GAME_INFERNO)
			{						// 헬게이트 
				coinsStartCount = 25;
				coinsCreateGapCount = 25;
				pipesStartCount = 30;
				pipesCreateGapCount = 30;
				movePipeStartCount = 25;
			}
			else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
			{						// 업다운 
				pipeHight = 3;
				pipeGap = 23f;
			}
			else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
			{						// 업다운 지옥
				pipeHight = 3;
				pipeGap = 22.5f;
			}
			else
			{
				coinsStartCount = 50;
				coinsCreateGapCount = 50;
				pipesStartCount = 30;
				pipesCreateGapCount = 30;
				
				movePipeStartCount = 25;
			}
		}
		else if(Constants.gameType == eGameType.GAME_MULTIPLAY)
		{
			// Multiplayer uses the default thresholds, and its rows arrive one per
			// MSG_GAME_PIPE_INFO message.
			coinsStartCount = 50;
			coinsCreateGapCount = 50;
			pipesStartCount = 30;
			pipesCreateGapCount = 30;
			
			movePipeStartCount = 25;
		}
		else				// 예외처리 
		{
			coinsStartCount = 50;
			coinsCreateGapCount = 50;
			pipesStartCount = 30;
			pipesCreateGapCount = 30;
			
			movePipeStartCount = 25;
		}
		// In multiplayer no row is spawned here; the first row waits for the server's pipe
		// message.
		if(Constants.gameType == eGameType.GAME_SINGLE)
			CreatePipe();
		
		OnScoreUpdate(0);
		// The state change comes last, so the camera easing in PLAY starts only after the round is
		// set up.
		SetGameState(eGameState.GAME_PLAY);
	}

	private IEnumerator OnGameStart_coroutine()
	{
		// Clears the shared win/lose flag so that OnPlaySound can play a win or lose sound again
		// this round.
		winLoseSoundPlay = false;
		playCountLabel.gameObject.SetActive(true);
		
		// Counts down 3, 2, 1, go, 0.7 seconds each (2.8 seconds in all), resizing the sprite's
		// width to fit each image before it shows, then starts the round.
		playCountLabel.transform.localScale = new Vector3(42f, 64f, 1f);
		playCountLabel.spriteName = "multi_3";
		yield return new WaitForSeconds(0.7f);
		
		playCountLabel.transform.localScale = new Vector3(44f, 64f, 1f);
		playCountLabel.spriteName = "multi_2";
		yield return new WaitForSeconds(0.7f);
		
		playCountLabel.transform.localScale = new Vector3(31f, 64f, 1f);
		playCountLabel.spriteName = "multi_1";
		yield return new WaitForSeconds(0.7f);

		playCountLabel.transform.localScale = new Vector3(97f, 64f, 1f);
		playCountLabel.spriteName = "multi_go";
		
		OnPlaySound(MainSound.START);
		yield return new WaitForSeconds(0.7f);
		playCountLabel.gameObject.SetActive(false);
		
		OnGameStart();
		yield return -1;
	}

	// Update is called once per frame
	void Update ()
	{
		// Dispatches on the global state every frame. READY repeats its resets on every frame it
		// stays in that state, while PAUSE and RESULT do their setup once, keyed on
		// Constants.gameMgrSubState.
		switch(Constants.gameState)
		{
		case eGameState.GAME_READY:
			// Clears the row counters and the result-sound flag so the next round starts fresh,
			// and redraws the coin total.
			createPipeCount = 0;
			sleepCount = 0;
			
			isPipes = false;
			resultSoundPlay = false;
			
			bestScoreManager.GetComponent<NewImage>().SetVisible(false);
			bestScoreManager.GetComponent<ScoreMgr>().isVisibleFalse();
			resultScoreManager.GetComponent<ScoreMgr>().isVisibleFalse();
			coinScoreManager.GetComponent<BigScoreMgr>().OnScoreUpdate(Constants.coinCount);
			resultCoinScoreManager.GetComponent<BigScoreMgr>().isVisibleFalse();
			playCountLabel.gameObject.SetActive(false);
			CameraInitPosition();
			atherBird.gameObject.SetActive(false);
			
			break;
			
		case eGameState.GAME_PAUSE:
			
			// First PAUSE frame: the same resets as READY plus the Ready sprite; raising the
			// sub-state stops this block from repeating.
			if(Constants.gameMgrSubState == 0)
			{
				createPipeCount = 0;
				sleepCount = 0;
				
				isPipes = false;
				resultSoundPlay = false;
				
				bestScoreManager.GetComponent<NewImage>().SetVisible(false);
				bestScoreManager.GetComponent<ScoreMgr>().isVisibleFalse();
				resultScoreManager.GetComponent<ScoreMgr>().isVisibleFalse();
				resultCoinScoreManager.GetComponent<BigScoreMgr>().isVisibleFalse();
				playCountLabel.gameObject.SetActive(true);
				playCountLabel.transform.localScale = new Vector3(311f, 64f, 1f);
				playCountLabel.spriteName = "Ready";
				CameraInitPosition();
				
				// The opponent's bird is visible only in multiplayer.
				if(Constants.gameType == eGameType.GAME_MULTIPLAY) {
					atherBird.gameObject.SetActive(true);
				} else {
					atherBird.gameObject.SetActive(false);
				}
				Constants.gameMgrSubState++;
			}
			else
			{
				if(Constants.gameType == eGameType.GAME_MULTIPLAY)
				{
					// In multiplayer a key press only sends readiness through RoomConnector and
					// does not call OnGameStart.
					if(Input.anyKeyDown)
					{					// 준비상태 전송 
						RoomConnector.Instance.OnGameReady();
					}
				}
				else
				{
					// Single play starts on any key.
					if(Input.anyKeyDown)
						OnGameStart();
				}
			}
			
			break;
			
		case eGameState.GAME_PLAY:
			
			// Moves the camera 0.02 units per frame toward the target y and snaps it back when it
			// overshoots: from 8.79 it steps to 8.81 and is set to 8.8. The step is per frame, not
			// per second, so the speed follows the frame rate.
			if(cameraUpAction)
			{
				if(myCameraTransform.localPosition.y < CAMERA_UP_POS_Y)
				{
					myCameraTransform.localPosition += Vector3.up * CAMERA_MOVE_POS_Y;
				}
				
				if(myCameraTransform.localPosition.y > CAMERA_UP_POS_Y)
				{
					myCameraTransform.localPosition = new Vector3(CAMERA_POS.x, CAMERA_UP_POS_Y, CAMERA_POS.z);
				}
			}
			else
			{
				if(myCameraTransform.localPosition.y > CAMERA_DOWN_POS_Y)
				{
					myCameraTransform.localPosition += Vector3.down * CAMERA_MOVE_POS_Y;
				}
				
				if(myCameraTransform.localPosition.y < CAMERA_DOWN_POS_Y)
				{
					myCameraTransform.localPosition = new Vector3(CAMERA_POS.x, CAMERA_DOWN_POS_Y, CAMERA_POS.z);
				}
			}
			
			break;
			
		case eGameState.GAME_RESULT: 
			
			// First RESULT frame: resets the counters and starts the single or multiplayer result
			// coroutine by name; later frames only ease the camera down.
			if(Constants.gameMgrSubState == 0)
			{
				createPipeCount = 0;
				sleepCount = 0;
				
				isPipes = false;
				playCountLabel.gameObject.SetActive(false);
				if(Constants.gameType == eGameType.GAME_SINGLE) {
					StartCoroutine("ShowResult");
				} else {
					StartCoroutine("ShowResult_multi");
				}
				Constants.gameMgrSubState++;
			}
			else
			{
				if(myCameraTransform.localPosition.y > CAMERA_DOWN_POS_Y)
				{
					myCameraTransform.localPosition += Vector3.down * CAMERA_MOVE_POS_Y;
				}
				
				if(myCameraTransform.localPosition.y < CAMERA_DOWN_POS_Y)
				{
					myCameraTransform.localPosition = new Vector3(CAMERA_POS.x, CAMERA_DOWN_POS_Y, CAMERA_POS.z);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Set by the result coroutines once the result sound plays and cleared on READY and PAUSE, so
	/// each round plays that sound at most once.
	/// </summary>
	private bool resultSoundPlay;
	
	/// <summary>
	/// 게임 결과 처리 
	/// </summary>
	private IEnumerator ShowResult()
	{
		// Plays the result sound after 0.3 seconds; after another 1.2 seconds it shows this
		// round's score, the level's best score and the coins taken, then hides the in-play score.
		yield return new WaitForSeconds(0.3f);
		
		if(!resultSoundPlay)
		{
			OnPlaySound(MainSound.RESULT);
			resultSoundPlay = true;
		}
		
		yield return new WaitForSeconds(1.2f);
		resultScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
		bestScoreManager.SetActive(true);
		
		// 게임 레벨에 따른 점수 체크 
		if(Constants.gameLevel == eGameLevel.GAME_EASY)
		{
			if(easyBestScore >= gameScore)
			{					// 기존 점수 보여주기
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(easyBestScore);
			}
			else
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_NORMAL)
		{
			if(bestScore >= gameScore)
			{					// 기존 점수 보여주기
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(bestScore);
			}
			else
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_HELL)
		{
			if(hellBestScore >= gameScore)
			{					// 기존 점수 보여주기
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(hellBestScore);
			}
			else
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_INFERNO)
		{
			if(infernoBestScore >= gameScore)
			{					// 기존 점수 보여주기
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(infernoBestScore);
			}
			else
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
		{
			if(updownBestScore >= gameScore)
			{					// 기존 점수 보여주기
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(updownBestScore);
			}
			else
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
		{
			if(updownHellBestScore >= gameScore)
			{					// 기존 점수 보여주기
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(updownHellBestScore);
			}
			else
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
			}
		}
		else
		{												// 예외처리 
			if(bestScore >= gameScore)
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(bestScore);
			}
			else
			{
				bestScoreManager.GetComponent<ScoreMgr>().OnScoreUpdate(gameScore);
			}
		}

		// Shows only this round's coins, not the running total.
		resultCoinScoreManager.GetComponent<BigScoreMgr>().OnScoreUpdate(gameCoin);
		myScoreMgr.isVisibleFalse();
		
		yield return -1;
	}
	
	/// <summary>
	/// 멀티게임 결과 출력 
	/// </summary>
	private IEnumerator ShowResult_multi()
	{
		// Same timing as ShowResult, but it only plays the result sound and hides the live score;
		// the outcome title comes from OnRecvGameMessage and SendResultMsg.
		yield return new WaitForSeconds(0.3f);
		
		if(!resultSoundPlay)
		{
			OnPlaySound(MainSound.RESULT);
			resultSoundPlay = true;
		}
		
		yield return new WaitForSeconds(1.2f);
		
		myScoreMgr.isVisibleFalse();
		
		yield return -1;
	}

	/// <summary>
	/// 서버에서 받은 메시지 처리 
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="index">Index.</param>
	public void OnRecvGameMessage(int type, int index = 0)
	{
		// Handles three server message types and ignores any other type.
		if(type == eMessage.MSG_GAME_INFO)
		{
			// Reads the opponent's latest state from RoomConnector by index and applies it only
			// when its touch time differs from the last one applied, so a repeated message moves
			// the bird only once.
			PlayerGameInfo otherInfo = RoomConnector.Instance.gameInfoList[index];
			if(otherInfo != null) {
				if(atherBird.updateTime != otherInfo.touchGameTime) {
					atherBird.updateTime = otherInfo.touchGameTime;
					// Snaps the bird to the reported height before acting on it; the host jumps at
					// once, and the other side calls delay_Jump with that height.
					atherBird.setLocalPosition(otherInfo.currentY);
					if(otherInfo.live) {
						if(Constants.isHost) {
							atherBird.Jump();
						} else {
							atherBird.delay_Jump(otherInfo.currentY);
						}
					} else {
						atherBird.BirdDead();
					}
				}
			}
		}
		else if(type == eMessage.MSG_GAME_PIPE_INFO)
		{
			// Each pipe message spawns exactly one row through the same CreatePipe used in single
			// play, which in multiplayer makes a single pipe.
			CreatePipe();
		} else if(type == eMessage.MSG_GAME_RESULT){
			// For this message the local player wins only if the player's own bird is not dead.
			bool isVictory = false;
			if(myBird.currentBirdState != eBirdState.BIRD_DIE) {
				isVictory = true;
			}
			if(myGui != null) {
				myGui.resultMultiMenu.showOnlyTitle();
				myGui.resultMultiMenu.setTitle(isVictory);
				if(isVictory) {
				// 승리 처리
					OnPlaySound(MainSound.WIN);
					// Win handling continues in WinResult after a delay, while the loss branch
					// only plays the sound.
					StartCoroutine(WinResult());
				} else {
					OnPlaySound(MainSound.LOSE);
				}
			}
		}
	}

	/// <summary>
	/// 멀티 이김 이벤트 일단기다림
	/// </summary>
	public IEnumerator WinResult()
	{
		// Waits 2 seconds and pays out only if the player's own bird is still alive at that point.
		yield return new WaitForSeconds (2f);

		if(myBird != null) {
			if(myBird.currentBirdState != eBirdState.BIRD_DIE) {
				// AddCoin has already counted each coin into Constants.coinCount, so adding
				// gameCoin again and then doubling it pays the round twice: 7 coins taken put 14
				// into the total and show 14 for the round.
				Constants.coinCount += gameCoin;
				gameCoin *= 2;
				coinScoreManager.GetComponent<BigScoreMgr>().OnScoreUpdate(Constants.coinCount);
				myBird.BirdWinResult();
				CameraInitPosition();
				SendResultMsg();
			}
		}
		
		yield return -1;
	}

	/// <summary>
	/// 승패 결과 보내기
	/// </summary>
	public void SendResultMsg()
	{
		bool isVictory = false;
		// Here victory is judged by the opponent's bird being dead, not by the player's own bird
		// being alive as in OnRecvGameMessage. OnPlaySound suppresses the sound if a win or lose
		// sound has already played this round.
		if(atherBird.currentBirdState == eBirdState.BIRD_DIE) {
			isVictory = true;
		}
		if(myGui != null) {
			myGui.resultMultiMenu.showOnlyTitle();
			myGui.resultMultiMenu.setTitle(isVictory);
			if(isVictory) {
				OnPlaySound(MainSound.WIN);
			} else {
				OnPlaySound(MainSound.LOSE);
			}
		}

		// Reports the end of the game to the room after the local title is set.
		RoomConnector.Instance.OnResultGame();
	}

	/// <summary>
	/// 파이프 생성 
	/// </summary>
	public void CreatePipe()
	{
		// 게임 타입에 따른 분기 처리 
		if(Constants.gameType == eGameType.GAME_SINGLE)
		{
			// Classic levels check for a coin rush first, then a big row, then fall back to a
			// single pipe. Each branch raises createPipeCount by one, so the counter passes
			// through every value.
			if(Constants.gameLevel == eGameLevel.GAME_EASY || Constants.gameLevel == eGameLevel.GAME_NORMAL
			   || Constants.gameLevel == eGameLevel.GAME_HELL || Constants.gameLevel == eGameLevel.GAME_INFERNO)
			{									// 초보자 , 보통 , 지옥 , 헬게이트 레벨 파이프 
				// Because the coin rush is checked first, it wins whenever the count also fits the
				// big-row rule, as at 150.
				if(createPipeCount >= coinsStartCount	&& createPipeCount % coinsCreateGapCount == 0)
				{
					isPipes = true; 
					createPipeCount++;	
					
					CreateCoinRush();
				}
				else if(createPipeCount >= pipesStartCount && createPipeCount % pipesCreateGapCount == 0)
				{ 
					isPipes = true;    
					createPipeCount++;
					// The spacing is recomputed from the raised count only when a big row is made,
					// so it applies from the following big row: the row made at 120 becomes 121
					// and sets 20, so the next one falls at 140; from 200 the spacing becomes 10.
					if(createPipeCount >= 0 && createPipeCount < 100)
					{							// 커비규리 속도 조절 30
						pipesCreateGapCount = 30;
					}
					else if(createPipeCount >= 100 && createPipeCount < 200) 
					{						// 커비규리 속도 조절 20
						pipesCreateGapCount = 20;
					}
					else 
					{											// 커비규리 속도 조절 10
						pipesCreateGapCount = 10;
					}
					
					CreatePipes();
				}
				else
				{
					CreateSinglePipe();
				}
			}
			else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN || Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
			{										// 업다운 , 업다운 지옥 레벨 파이프 
				// Counts 1, 6, 11 and so on shrink the gap by 0.1, down to 19.5 in up-down and
				// 21.5 in up-down hell; starting from 23 and 22.5, the floors are reached after 35
				// and 10 steps.
				if(createPipeCount % 5 == 1)
				{			// 5번째 마다 갭 조절
					pipeGap -= 0.1f;
					if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
					{
						if(pipeGap <= 19.5f)
						{
							pipeGap = 19.5f;
						}
					}
					else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
					{
						if(pipeGap <= 21.5f)
						{
							pipeGap = 21.5f;
						}
					}
					else
					{				// 예외처리 
						if(pipeGap <= 19.5f)
						{
							pipeGap = 19.5f;
						}
					}
				}
				
				// value is 0..99: 0..30 keeps the height, 31..64 raises it and 65..99 lowers it.
				// Up-down hell splits each half, so 31..47 and 65..81 move by one and 48..64 and
				// 82..99 move by two.
				int value = Random.Range (0, 100);					// 랜덤 값 
				if(value <= 30)
				{																// 파이프 높이 유지 확률 
					// None
				}
				else if(value <= 64)
				{															// 파이프 높이 증가 확률
					if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
					{
						pipeHight++;
					}
					else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
					{
						if(value >= 31 && value < 48)
						{														// 1의 업
							pipeHight++;
						}
						else
						{														// 2의 업
							pipeHight += 2;
						}
					}
					else
					{
						pipeHight++;
					}
					
					// Clamped to 8: at height 7, a hell roll of 50 gives 9 and is cut back to 8.
					if(pipeHight >= 8)
					{							// 범위 체크 
						pipeHight = 8;
					}
				}
				else
				{															// 파이프 높이 감소 확률
					if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
					{
						pipeHight--;
					}
					else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
					{
						if(value >= 65 && value < 82)
						{														// 1의 다운
							pipeHight--;
						}
						else
						{														// 2의 다운
							pipeHight -= 2;
						}
					}
					else
					{
						pipeHight--;
					}
					
					// Clamped to 0 from below.
					if(pipeHight <= 0)
					{							// 범위 체크 
						pipeHight = 0;
					}
				}
				
				// Height and gap are copied onto the chosen pipe before it starts.
				CreateUpDownSinglePipe(pipeHight, pipeGap);
				
			} 
			else															//  예외처리 
			{
				CreateSinglePipe();
			}
		} 
		else if(Constants.gameType == eGameType.GAME_MULTIPLAY)
		{
			// Multiplayer rows are plain single pipes.
			CreateSinglePipe();
		} 
		else				// 예외처리 
		{
			CreateSinglePipe();
		}
	}
	
	/// <summary>
	/// 재화 생성
	/// </summary>
	private void CreateCoinRush()
	{
		// Creates a fresh copy of the coin-rush template each time instead of taking one from a
		// pool.
		Instantiate(coinsObject); 
	}
	
	/// <summary>
	/// 큰 장애물 생성
	/// </summary>
	private void CreatePipes()
	{
		// value is 0, 1 or 2 and picks one of the three big rows that belong to the current skin.
		int value = Random.Range(0, 3);  
		
		int createValue = -1;
		// 배관 스킨에 따른 배관 생성 
		if(currentPipeSkin == ePipeSkin.PIPE_ICE || currentPipeSkin == ePipeSkin.PIPE_TWO || currentPipeSkin == ePipeSkin.PIPE_THREE)
		{
			if(value == 0)
			{
				createValue = 0;
			}
			else if(value == 1)
			{
				createValue = 1;
			}
			else
			{
				createValue = 2;
			}
			
		}	 
		else									// 기타 배관은 3개뿐이므로(꽃 배관, 꽃 배관, 나무 배관)
		{
			if(value == 0)
			{
				createValue = 3;
			}
			else if(value == 1)
			{
				createValue = 4;
			}
			else
			{
				createValue = 5;
			}
		}
		
		if(createValue != -1)
		{
			pipesList[createValue].init();			//				배관 생성 		
			pipesList[createValue].onMovingStart();
		}
	}

	private void CreateSinglePipe()
	{ 
		// The counter is raised before it is read, so the first row made has count 1, and with
		// movePipeStartCount at 25 the 25th row is forced to move.
		createPipeCount++;
		
		// 움직이는 배관 여부
		ePipeLevel ePlevel = ePipeLevel.NONE;
		if(createPipeCount >= movePipeStartCount)
		{
			// Rows 26..49 get PIPE_LEVEL_MOVE 9%, PIPE_LEVEL_TWO_MOVE 4%, PIPE_LEVEL_SLOWLY 3% and
			// normal otherwise; rows 50..99 use 16%, 8% and 7%; rows 100..199 use 26%, 13% and
			// 12%. From row 200 no row is normal, with 31%, 35% and 34%.
			int value = Random.Range(0, 100);				// 움직이는배관 랜덤 확률 체크
			if(createPipeCount == movePipeStartCount) 
			{			// 첫번째 벽돌은 무조건 위험해야 하므로 
				ePlevel = ePipeLevel.PIPE_LEVEL_MOVE;  
			}
			else if(createPipeCount > movePipeStartCount && createPipeCount < 50) 
			{   // (25 ~ 49)
				if(value <= 15)
				{
					if(value <= 8)
					{ 
						ePlevel = ePipeLevel.PIPE_LEVEL_MOVE;
					}
					else if(value <= 12)
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_TWO_MOVE;
					}
					else
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_SLOWLY;
					}
				}
				else
				{
					ePlevel = ePipeLevel.PIPE_LEVEL_NORMAL;
				}
			}
			else if(createPipeCount >= 50 && createPipeCount < 100)
			{	// (50 ~ 99)
				if(value <= 30)
				{
					if(value <= 15)
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_MOVE;
					}
					else if(value <= 23)
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_TWO_MOVE;
					}
					else
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_SLOWLY;
					}
				}
				else
				{
					ePlevel = ePipeLevel.PIPE_LEVEL_NORMAL;
				}
			}
			else if(createPipeCount >= 100 && createPipeCount < 200)
			{		// (100 ~ 199)
				if(value <= 50)
				{
					if(value <= 25)
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_MOVE;
					}
					else if(value <= 38)
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_TWO_MOVE;
					}
					else
					{
						ePlevel = ePipeLevel.PIPE_LEVEL_SLOWLY;
					}
				}
				else
				{
					ePlevel = ePipeLevel.PIPE_LEVEL_NORMAL;
				}
			}
			else
			{																					// (200 ~ ) 
				if(value <= 30)
				{
					ePlevel = ePipeLevel.PIPE_LEVEL_MOVE;
				}
				else if(value <= 65 )
				{
					ePlevel = ePipeLevel.PIPE_LEVEL_TWO_MOVE;
				}
				else
				{
					ePlevel = ePipeLevel.PIPE_LEVEL_SLOWLY;
				}
			}
		}
		else
		{							//( 0 ~ 24 ) 움직이는 장애물 시작 count 전에는 모두 일반 상태의 배관만 나옴.
			ePlevel = ePipeLevel.PIPE_LEVEL_NORMAL;
		}
		
		
		// 스킨에 따른 배관 종류 생성  
		if(currentPipeSkin == ePipeSkin.PIPE_ICE || currentPipeSkin == ePipeSkin.PIPE_TWO || currentPipeSkin == ePipeSkin.PIPE_THREE)
		{
			int pipeCreatePos = -1;
			// Takes the first pooled pipe whose isPlay is false; if every pipe is in play no row
			// appears, although the counter has already advanced.
			for(int i=0; i<pipeList.Length; i++)
			{				// 배관 셋팅 
				if(!pipeList[i].isPlay)
				{
					pipeCreatePos = i;
					break;
				}
			}
			
			if(pipeCreatePos != -1)
			{
				// 배관에 코인이 생기는 기본 확률
				pipeList[pipeCreatePos].isCoin = false;
				// Counts 1, 4, 7 and so on carry a coin; isCoin is cleared first because the
				// pooled pipe keeps its value from its last use.
				if(createPipeCount % 3 == 1)					// 코인 생성 확률 : 3줄에 한번?
				{
					pipeList[pipeCreatePos].isCoin = true;
				}
				
				// 해당 배관 ePlevel에 따른 셋팅  
				pipeList[pipeCreatePos].isMoving = ePlevel;
				pipeList[pipeCreatePos].Init();			//				배관 생성 		
				pipeList[pipeCreatePos].onMovingStart();
			}
		}
		else									// 기타 배관은 3개뿐이므로(꽃 배관, 꽃 배관, 나무 배관)
		{
			int pipeCreatePos = -1;
			// Same selection from woodList for the other skins.
			for(int i=0; i<woodList.Length; i++)
			{				// 배관 셋팅 
				if(!woodList[i].isPlay)
				{
					pipeCreatePos = i;
					break;
				}
			}
			
			if(pipeCreatePos != -1)
			{		
				// 배관에 코인이 생기는 기본 확률
				woodList[pipeCreatePos].isCoin = false;
				if(createPipeCount % 3 == 1)					// 코인 생성 확률 : 3줄에 한번?
				{
					woodList[pipeCreatePos].isCoin = true;
				}	
				
				// 해당 배관 ePlevel에 따른 셋팅  
				woodList[pipeCreatePos].isMoving = ePlevel;
				woodList[pipeCreatePos].Init();			//				배관 생성 		
				woodList[pipeCreatePos].onMovingStart();
				
			}
		}
	}
	
										// 파이프 높이 , 파이프 업다운 간격 
	private void CreateUpDownSinglePipe(int hight, float gap)
	{ 
		// Raises the counter first, so the coin checks below see this row's own count.
		createPipeCount++;
		
		// 스킨에 따른 배관 종류 생성  
		if(currentPipeSkin == ePipeSkin.PIPE_ICE || currentPipeSkin == ePipeSkin.PIPE_TWO || currentPipeSkin == ePipeSkin.PIPE_THREE)
		{
			int pipeCreatePos = -1;
			for(int i=0; i<pipeList.Length; i++)
			{				// 배관 셋팅 
				if(!pipeList[i].isPlay)
				{
					pipeCreatePos = i;
					break;
				}
			}
			
			if(pipeCreatePos != -1)
			{
				// 파이프 높이 , 파이프 업다운 간격 
				pipeList[pipeCreatePos].pipeHight = hight;
				pipeList[pipeCreatePos].pipeUpDownGap = gap;
				
				
				// 배관에 코인이 생기는 기본 확률
				pipeList[pipeCreatePos].isCoin = false;
				if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
				{
					if(createPipeCount % 5 == 1)
					{					// 코인 생성 확률 : 5줄에 한번?
						pipeList[pipeCreatePos].isCoin = true;
					}	
					
					// On top of every fifth row, the eleven rows from each multiple of 50 (50..60,
					// 100..110 and so on) all carry coins.
					if(createPipeCount >= 50 && createPipeCount % 50 >= 0 && createPipeCount % 50 <= 10)
					{
						pipeList[pipeCreatePos].isCoin = true;
					}
				}
				else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
				{
					// Up-down hell gives a coin on every odd count instead of every fifth.
					if(createPipeCount % 2 == 1)
					{					// 코인 생성 확률 : 2줄에 한번?
						pipeList[pipeCreatePos].isCoin = true;
					}	
					
					if(createPipeCount >= 50 && createPipeCount % 50 >= 0 && createPipeCount % 50 <= 10)
					{
						pipeList[pipeCreatePos].isCoin = true;
					}
				}
				else
				{
					if(createPipeCount % 5 == 1)
					{					// 코인 생성 확률 : 5줄에 한번?
						pipeList[pipeCreatePos].isCoin = true;
					}
					
					if(createPipeCount >= 50 && createPipeCount % 50 >= 0 && createPipeCount % 50 <= 10)
					{
						pipeList[pipeCreatePos].isCoin = true;
					}
				}
				pipeList[pipeCreatePos].Init();			//				배관 생성 		
				pipeList[pipeCreatePos].onMovingStart();
			}
		}
		else									// 기타 배관은 3개뿐이므로(꽃 배관, 꽃 배관, 나무 배관)
		{
			int pipeCreatePos = -1;
			for(int i=0; i<woodList.Length; i++)
			{				// 배관 셋팅 
				if(!woodList[i].isPlay)
				{
					pipeCreatePos = i;
					break;
				}
			}
			
			if(pipeCreatePos != -1)
			{		
				// 파이프 높이 , 파이프 업다운 간격 
				woodList[pipeCreatePos].pipeHight = hight;
				woodList[pipeCreatePos].pipeUpDownGap = gap;
				
				// 배관에 코인이 생기는 기본 확률
				woodList[pipeCreatePos].isCoin = false;
				if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
				{
					if(createPipeCount % 5 == 1)
					{										// 코인 생성 확률 : 5줄에 한번?
						woodList[pipeCreatePos].isCoin = true;
					}	
					
					if(createPipeCount >= 50 && createPipeCount % 50 >= 0 && createPipeCount % 50 <= 10)
					{
						woodList[pipeCreatePos].isCoin = true;
					}
				}
				else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
				{
					if(createPipeCount % 2 == 1)
					{										// 코인 생성 확률 : 2줄에 한번?
						woodList[pipeCreatePos].isCoin = true;
					}	
					
					if(createPipeCount >= 50 && createPipeCount % 50 >= 0 && createPipeCount % 50 <= 10)
					{
						woodList[pipeCreatePos].isCoin = true;
					}
				}
				else
				{
					if(createPipeCount % 5 == 1)
					{										// 코인 생성 확률 : 5줄에 한번?
						woodList[pipeCreatePos].isCoin = true;
					}
					
					if(createPipeCount >= 50 && createPipeCount % 50 >= 0 && createPipeCount % 50 <= 10)
					{
						woodList[pipeCreatePos].isCoin = true;
					}
				}
					
				woodList[pipeCreatePos].Init();			//				배관 생성 		
				woodList[pipeCreatePos].onMovingStart();
				
			}
		}
	}
	
	/// <summary>
	/// 점수 출력
	/// </summary>
	public void OnScoreUpdate(int score)
	{
		// Changes only the shown number and leaves gameScore as it is.
		myScoreMgr.OnScoreUpdate(score);
	}
	/// <summary>
	/// 점수 추가
	/// </summary>
	public void AddScore()
	{
		// Each call adds one point and redraws the live display.
		gameScore++;
		myScoreMgr.OnScoreUpdate(gameScore);
	}
	/// <summary>
	/// 재화 추가
	/// </summary>
	public void AddCoin()
	{
		// Counts the coin for the round and for the saved total at the same time, then redraws the
		// total.
		gameCoin++;
		Constants.coinCount++;
		coinScoreManager.GetComponent<BigScoreMgr>().isVisibleFalse();
		coinScoreManager.GetComponent<BigScoreMgr>().OnScoreUpdate(Constants.coinCount);
	}
	/// <summary>
	/// 카메라 내려가기
	/// </summary>
	public void CameraDownAction()
	{
		// Update eases the camera down from the next PLAY frame on.
		cameraUpAction = false;
	}
	/// <summary>
	/// 카메라 올려가기
	/// </summary>
	public void CameraUpAction()
	{
		// Update eases the camera back up from the next PLAY frame on.
		cameraUpAction = true;
	}
	/// <summary>
	/// 카메라를 초기 위치로 셋팅
	/// </summary>
	public void CameraInitPosition()
	{
		// Also sets the easing target to up, so in PLAY the camera stays there until
		// CameraDownAction is called.
		cameraUpAction = true;
		myCameraTransform.localPosition = new Vector3(CAMERA_POS.x, CAMERA_UP_POS_Y, CAMERA_POS.z);
	}

	/// <summary>
	/// 게임 상태 체인지
	/// </summary>
	/// <param name="state">State.</param>
	public void SetGameState(eGameState state)
	{
		// Update's PAUSE and RESULT cases do their setup only while Constants.gameMgrSubState is 0
		// and then raise it, so they rely on the sub-state that initSubState leaves after each
		// change.
		Constants.gameState = state;
		Constants.initSubState ();
	}
	
	/// <summary>
	/// 게임 초기화
	/// </summary>
	public void InitGame()
	{
		// Resets this round's score and coins; the up-down height and gap are not reset here but
		// in OnGameStart.
		gameScore = 0;
		gameCoin = 0;
		
		CameraInitPosition();
		
					
		// Random.Range(0, 4) gives 0..3, which is cast straight to eSkySkin, and the same skin
		// goes to both halves of each scrolling layer.
		int value = Random.Range(0, 4);							// 게임마다 스킨을 랜덤하게 셋팅 
		currentSkySkin = (eSkySkin)value;
		sky_1.ChangeSkin(currentSkySkin);
		sky_2.ChangeSkin(currentSkySkin);
		mountain_1.ChangeSkin(currentSkySkin);
		mountain_2.ChangeSkin(currentSkySkin);
		weed_1.ChangeSkin(currentSkySkin);
		weed_2.ChangeSkin(currentSkySkin);
		
		// Gives 0..5 as an ePipeSkin; only the pool that the single-pipe creators will draw from
		// for this skin is retextured.
		value = Random.Range(0, 6);
		currentPipeSkin = (ePipeSkin)value;
		if(currentPipeSkin == ePipeSkin.PIPE_ICE || currentPipeSkin == ePipeSkin.PIPE_TWO || currentPipeSkin == ePipeSkin.PIPE_THREE)
		{												// 꽃배관(흰색) , 꽃배관(노랑) , 얼음배관  
			for(int i=0; i<pipeList.Length; i++)
			{
				pipeList[i].changeTexture(currentPipeSkin);
			}
		}
		else											// 나무배관 , 메탈배관 , 엘리베이터  
		{
			for(int i=0; i<woodList.Length; i++)
			{
				woodList[i].changeTexture(currentPipeSkin);
			}
		}
		
		currentTime = 0f;
	}

	/// <summary>
	/// 현재 점수 가져오기
	/// </summary>
	public int GetScore()
	{
		return gameScore;
	}

	/// <summary>
	/// 게임 종료 후 점수 저장
	/// </summary>
	public void SaveScore()
	{
		// Rereads the stored best for the current level (unknown levels share the normal key), so
		// the cached field matches storage before the comparison.
		int bestScoreTemp = 0;
		// 게임 레벨에 따른 점수 체크 
		if(Constants.gameLevel == eGameLevel.GAME_EASY)
		{
			easyBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_EASY_BESTSCORE_KEY, 0);
			bestScoreTemp = easyBestScore;
		}
		else if(Constants.gameLevel == eGameLevel.GAME_NORMAL)
		{
			bestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_BESTSCORE_KEY, 0);
			bestScoreTemp = bestScore;
		}
		else if(Constants.gameLevel == eGameLevel.GAME_HELL)
		{
			hellBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_HELL_BESTSCORE_KEY, 0);
			bestScoreTemp = hellBestScore;
		}
		else if(Constants.gameLevel == eGameLevel.GAME_INFERNO)
		{
			infernoBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_INFERNO_BESTSCORE_KEY, 0);
			bestScoreTemp = infernoBestScore;
		}
		else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
		{
			updownBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_UPDOWN_BESTSCORE_KEY, 0);
			bestScoreTemp = updownBestScore;
		}
		else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
		{
			updownHellBestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_UPDOWN_HELL_BESTSCORE_KEY, 0);
			bestScoreTemp = updownHellBestScore;
		}
		else
		{												// 예외처리 
			bestScore = PlayerPrefs.GetInt(Constants.USER_LOCAL_DATA_BESTSCORE_KEY, 0);
			bestScoreTemp = bestScore;
		}
		
		// 기존 점수보다 높으면 저장하기 
		if(bestScoreTemp < gameScore)
		{
			// Only a strictly higher score is saved; a tie leaves storage, the sound and the
			// new-record image untouched.
			OnPlaySound(MainSound.NEW_SCORE);
			if(Constants.gameLevel == eGameLevel.GAME_EASY)
			{
				easyBestScore = gameScore;

				PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_EASY_BESTSCORE_KEY, easyBestScore);
			}
			else if(Constants.gameLevel == eGameLevel.GAME_NORMAL)
			{
				bestScore = gameScore;

				PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_BESTSCORE_KEY, bestScore);
			}
			else if(Constants.gameLevel == eGameLevel.GAME_HELL)
			{
				hellBestScore = gameScore;
				
				PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_HELL_BESTSCORE_KEY, hellBestScore);
			}
			else if(Constants.gameLevel == eGameLevel.GAME_INFERNO)
			{
				infernoBestScore = gameScore;
				
				PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_INFERNO_BESTSCORE_KEY, infernoBestScore);
			}
			else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
			{
				updownBestScore = gameScore;
				
				PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_UPDOWN_BESTSCORE_KEY, updownBestScore);
			}
			else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
			{
				updownHellBestScore = gameScore;
				
				PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_UPDOWN_HELL_BESTSCORE_KEY, updownHellBestScore);
			}
			else
			{												// 예외처리 
				bestScore = gameScore;
				
				PlayerPrefs.SetInt(Constants.USER_LOCAL_DATA_BESTSCORE_KEY, bestScore);
			}
			// 하이스코어 이미지 보여줌
			bestScoreManager.GetComponent<NewImage>().SetVisible(true);
		}
	}

	/// <summary>
	/// Returns the pipe skin InitGame picked for this round.
	/// </summary>
	public ePipeSkin GetPipeSkin() {
		return currentPipeSkin;
	}

	/// <summary>
	/// 결제 후 재화 추가하기
	/// </summary>
	public void PurchaseCoin(bool success, string purchaseData)
	{
		// Maps the purchased product id to a coin amount; an unknown id returns before anything
		// changes, and a failed purchase does nothing.
		if(success)
		{					// 구매 성공 
			int coin = 0;
			if(purchaseData.CompareTo("coin_1000") == 0)
			{
				coin = 1000;
			}
			else if(purchaseData.CompareTo("coin_6000") == 0)
			{
				coin = 6000;
			}
			else if(purchaseData.CompareTo("coin_14000") == 0)
			{
				coin = 14000;
			}
			else if(purchaseData.CompareTo("coin_30000") == 0)
			{
				coin = 30000;
			}
			else if(purchaseData.CompareTo("coin_80000") == 0)
			{
				coin = 80000;
			}
			else if(purchaseData.CompareTo("coin_200000") == 0)
			{
				coin = 200000;
			}
			else		// 예외처리 
			{
				return;
			}
			// Adds to the total, saves locally and redraws, then copies the user info to cloud
			// save only when a GUI manager is set and reports that the user is signed in.
			Constants.coinCount += coin;
			Constants.SaveLocalData();
			coinScoreManager.GetComponent<BigScoreMgr>().isVisibleFalse();
			coinScoreManager.GetComponent<BigScoreMgr>().OnScoreUpdate(Constants.coinCount);
			// 데이터베이스에 저장하기 
			if(myGui != null && myGui.isSignin) {
				CloudSave.Instance.SaveState(CloudSave.DataType.DataType_UserInfo, Constants.getUserInfo());
			}
		} 
		else		// 구매 실패
		{
			
		}
	}
	
	/// <summary>
	/// 사운드 플레이
	/// </summary>
	public void OnPlaySound(MainSound id)
	{ 
		// Every sound is skipped while sound is off, and a clip that is already playing is not
		// restarted.
		if(Constants.isSound != eSoundOnOff.SOUND_OFF)
		{
			switch(id)
			{
			case MainSound.START:
				
				if(!startSound.isPlaying)
				{
					startSound.Play();
				}
				
				break;
				
			case MainSound.RESULT:
				
				if(!resultSound.isPlaying)
				{
					resultSound.Play();
				}
				
				break;
				
			case MainSound.NEW_SCORE:
				
				if(!newSound.isPlaying)
				{
					newSound.Play();
				}
				
				break;

			case MainSound.WIN:

				// WIN and LOSE share winLoseSoundPlay, so whichever plays first blocks both until
				// OnGameStart_coroutine clears the flag.
				if(!winLoseSoundPlay)
				{
					if(!winSound.isPlaying)
					{
						winLoseSoundPlay = true;
						winSound.Play();
					}
				}
				
				break;

			case MainSound.LOSE:
				
				if(!winLoseSoundPlay)
				{
					if(!loseSound.isPlaying)
					{
						winLoseSoundPlay = true;
						loseSound.Play();
					}
				}
				
				break;

			case MainSound.BACKGROUND_BGM_0:
				
				// Starting one background track stops the other, so only one plays at a time.
				if(!backgroundSound_0.isPlaying)
				{
					backgroundSound_1.Stop();
					backgroundSound_0.Play();
				}
				
				break;

			case MainSound.BACKGROUND_BGM_1:
				
				if(!backgroundSound_1.isPlaying)
				{
					backgroundSound_0.Stop();
					backgroundSound_1.Play();
				}
				
				break;
			}
			
		}
	}
	
	/// <summary>
	/// 플레이되고 있는 사운드 정지
	/// </summary>
	public void OnStopSound()
	{
		// Stops all seven sources whatever the sound setting is, and leaves winLoseSoundPlay as it
		// is.
		startSound.Stop();
		resultSound.Stop();
		newSound.Stop();
		winSound.Stop();
		loseSound.Stop();
		backgroundSound_0.Stop();
		backgroundSound_1.Stop();
	}

	/// <summary>
	/// Set when a win or lose sound starts, and read by OnPlaySound to let only one of them play
	/// per round.
	/// </summary>
	private bool winLoseSoundPlay;
}
