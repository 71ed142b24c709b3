/*
 * Moves one pipe pair across the screen from x 9 to x -9. Init resets it to the start and picks
 * the vertical offset, gap and step sizes from Constants.gameType and Constants.gameLevel. Single
 * games draw the offset from a random roll, and other game types take it from the shared
 * Constants.mapList sequence. Nothing moves until onMovingStart sets isPlay. Update then steps the
 * pipe left and, for moving kinds, slides it up or down, while LateUpdate awards the score and in
 * single games asks GameManager for the next pipe. Leaving the screen, or a ready or pause state,
 * sends it back through Init.
 */
using UnityEngine;

public class Pipe : MonoBehaviour 
{
	public bool isPlay;
	public bool isCoin;

	/// <summary>
	/// Kind of vertical slide. Update sets this to NONE when the slide ends, and Init does not
	/// restore it, so the slide runs on one pass unless the public field is set again.
	/// </summary>
	public ePipeLevel isMoving = ePipeLevel.NONE;
	
	const float PIPE_START_POS_X = 9.0f;
	const float PIPE_END_POS_X = -9.0f;
	const float PIPE_SLOWLY_START_POS_X = 4.5f;
	const float PIPE_MOVE_TIME = 0.01f;
	const float PIPE_SCORE_CUBE_GAP = 9.5f;
	
	const float PIPE_BT_START_POS_Y = -4.0f;
	const float PIPE_BT_END_POS_Y = 4.0f;
	
	const float ADD_SCORE_POS_X = -3.0f;
	/// <summary>
	/// X position at which this pipe requests the next one. Init sets 1.15, or 6 on the up-down
	/// levels so the request fires earlier in the pass.
	/// </summary>
	float addPipePosX = 1.15f;
	
	float pipeGap = 19.4f;
	
	float pipeMovePosX = 0.1f;
	float pipeMovePosY = 0.15f;
	
	/// <summary>
	/// Total vertical distance a moving pipe slides before it stops, or before PIPE_LEVEL_TWO_MOVE
	/// turns back.
	/// </summary>
	const float PIPE_MAX_MOVE_VALUE = 4.0f;

	public int pipeHight;
	public float pipeUpDownGap;

	/// <summary>
	/// Slides finished by PIPE_LEVEL_TWO_MOVE; the second one ends the movement.
	/// </summary>
	int movingCount;
	float currentMoveValue;
	
	bool isScore = false;
	bool isCreate = false;
	
	bool isUpMoving;
	
	/// <summary>
	/// Time gathered toward the next movement step. It is reset to zero after each step, so at most
	/// one step runs per frame.
	/// </summary>
	float currentTime;
	
	GameManager myGameMgr;
	Transform myTransform;
	
	public Transform topTransform;
	public Transform bottomTransform;
	
	public AudioSource scoreSound;
	
	public Texture[] pipeTextures;

	public Coin coin;

	void Awake()
	{
		// GameManager is looked up on the main camera; Update and LateUpdate do nothing while it
		// is null.
		myGameMgr = Camera.main.GetComponent<GameManager> (); 
		myTransform = transform;

		movingCount = 0;
	}
	
	void Start()
	{
		myTransform.position = new Vector3(PIPE_START_POS_X, 0f, 0f) ;
	}
	
	public void Init()
	{
		isScore = false;
		isPlay = false;
		isCreate = false;
		
		currentTime = 0f;
		currentMoveValue = 0f;
		movingCount = 0;
		
		coin.gameObject.SetActive (false);
		
		myTransform.position = new Vector3 (PIPE_START_POS_X, 0f, 0f);
		
		float topPosY = PIPE_BT_START_POS_Y;
		// Vertical offset roll: 0–7 on easy, normal and unlisted levels, 0–6 on hell and 1–6 on
		// inferno. The up-down levels leave it at 0 and use pipeHight instead.
		int rand = 0;
		
		// set gameLevel pipe size
		if (Constants.gameType == eGameType.GAME_SINGLE) {
			if(Constants.gameLevel == eGameLevel.GAME_EASY) {
				pipeGap = 20.5f;
				pipeMovePosX = 0.1f;
				pipeMovePosY = 0.1f;
				addPipePosX = 1.15f;
				rand = Random.Range (0, 8);
			} else if(Constants.gameLevel == eGameLevel.GAME_NORMAL) {
				pipeGap = 19.75f;
				pipeMovePosX = 0.1f;
				pipeMovePosY = 0.11f;
				addPipePosX = 1.15f;
				rand = Random.Range (0, 8);
			} else if(Constants.gameLevel == eGameLevel.GAME_HELL) {
				pipeGap = 19.25f;
				pipeMovePosX = 0.1f;
				pipeMovePosY = 0.11f;
				addPipePosX = 1.15f;
				rand = Random.Range (0, 7);
			} else if(Constants.gameLevel == eGameLevel.GAME_INFERNO) {
				pipeGap = 19.0f;
				pipeMovePosX = 0.13f;
				pipeMovePosY = 0.15f;
				addPipePosX = 1.15f;
				rand = Random.Range (1, 7);
			} else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN) {
				pipeGap = pipeUpDownGap;
				pipeMovePosX = 0.1f;
				pipeMovePosY = 0.11f;
				addPipePosX = 6f;
			} else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL) {
				pipeGap = pipeUpDownGap;
				pipeMovePosX = 0.1f;
				pipeMovePosY = 0.11f;
				addPipePosX = 6f;
			} else {
				pipeGap = 19.75f;
				pipeMovePosX = 0.1f;
				pipeMovePosY = 0.1f;
				addPipePosX = 1.15f;
				rand = Random.Range (0, 8);
			}
		} else {
			pipeGap = 19.75f;
			pipeMovePosX = 0.1f;
			pipeMovePosY = 0.11f;
			addPipePosX = 1.15f;

			// Other game types read offsets from the shared map list in order, wrapping to index 0
			// at the end; the index advances after each read.
			if (Constants.currentMapFocus >= Constants.mapList.Count) {
				Constants.currentMapFocus = 0;
			}
			rand = Constants.mapList [Constants.currentMapFocus++];
		}

		// A roll of 4 or less slides the pipe up and a higher roll slides it down, so the slide
		// direction follows the starting height. Example: a roll of 3 puts topTransform at -4 + 3
		// = -1.
		if (isMoving == ePipeLevel.PIPE_LEVEL_MOVE || isMoving == ePipeLevel.PIPE_LEVEL_TWO_MOVE
			|| isMoving == ePipeLevel.PIPE_LEVEL_SLOWLY) {
			isUpMoving = false;
			if(rand <= 4) {
				isUpMoving = true;
			}
		}

		topPosY += rand;

		if (Constants.gameType == eGameType.GAME_SINGLE) {
			if (Constants.gameLevel == eGameLevel.GAME_UPDOWN || Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL) {
				topPosY = PIPE_BT_START_POS_Y;
				topPosY += pipeHight;
			}
		}

		topTransform.localPosition = new Vector3 (0f, topPosY, 0f);
		
		// On easy and normal, the first five pipes (createPipeCount 0 to 4) add 3.0 down to 1.0,
		// in 0.5 steps, to the distance from topTransform to bottomTransform, and the coin sits
		// halfway. Example: easy, roll 3, first pipe puts bottomTransform at -1 + 23.5 = 22.5 and
		// the coin at -1 + 11.75 = 10.75. Levels outside these branches leave bottomTransform and
		// the coin where they were.
		if(Constants.gameLevel == eGameLevel.GAME_EASY || Constants.gameLevel == eGameLevel.GAME_NORMAL) {
			if(myGameMgr.createPipeCount == 0) {
				bottomTransform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 3.0f), 0f);
				coin.transform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 3.0f) / 2.0f, 0f);
			} else if(myGameMgr.createPipeCount == 1) {
				bottomTransform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 2.5f), 0f);
				coin.transform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 2.5f) / 2.0f, 0f);
			} else if(myGameMgr.createPipeCount == 2) {
				bottomTransform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 2.0f), 0f);
				coin.transform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 2.0f) / 2.0f, 0f);
			} else if(myGameMgr.createPipeCount == 3) {
				bottomTransform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 1.5f), 0f);
				coin.transform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 1.5f) / 2.0f, 0f);
			} else if(myGameMgr.createPipeCount == 4) {
				bottomTransform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 1.0f), 0f);
				coin.transform.localPosition = new Vector3 (0f, topPosY + (pipeGap + 1.0f) / 2.0f, 0f);
			} else {
				bottomTransform.localPosition = new Vector3 (0f, topPosY + pipeGap, 0f);
				coin.transform.localPosition = new Vector3(0f, topPosY + (pipeGap / 2.0f), 0f);
			}
		} else if(Constants.gameLevel == eGameLevel.GAME_HELL || Constants.gameLevel == eGameLevel.GAME_INFERNO) {
			bottomTransform.localPosition = new Vector3 (0f, topPosY + pipeGap, 0f);
			coin.transform.localPosition = new Vector3(0f, topPosY + (pipeGap / 2.0f), 0f);
		} else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN || Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL) {
			bottomTransform.localPosition = new Vector3 (0f, topPosY + pipeGap, 0f);
			coin.transform.localPosition = new Vector3(0f, topPosY + (pipeGap / 2.0f), 0f);
		} else {

		}
		
		if(isCoin) {
			coin.gameObject.SetActive(true);
		} else {
			coin.gameObject.SetActive(false);
		}
	}
	
	public void onMovingStart()
	{
		isPlay = true;
	}
	
	public void changeTexture(ePipeSkin currentPipeSkin) 
	{
		// Skins map in pairs onto the three textures; any other skin keeps the current texture.
		if(currentPipeSkin == ePipeSkin.NONE || currentPipeSkin == ePipeSkin.WOOD_NORMAL)
		{
			topTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[0];
			bottomTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[0];
		}
		else if(currentPipeSkin == ePipeSkin.PIPE_TWO || currentPipeSkin == ePipeSkin.WOOD_TWO)
		{
			topTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[1];
			bottomTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[1];
		}
		else if(currentPipeSkin == ePipeSkin.PIPE_THREE || currentPipeSkin == ePipeSkin.WOOD_THREE)
		{
			topTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[2];
			bottomTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[2];
		}
	}

	void Update () 
	{		
		if(!isPlay) return;
		
		if (myGameMgr != null) 
		{
			switch (Constants.gameState) 
			{
				case eGameState.GAME_PLAY:
				case eGameState.GAME_RESULT:
					
					// In single games the result state freezes pipes in place; other game types
					// keep them moving.
					if(Constants.gameState == eGameState.GAME_RESULT && Constants.gameType == eGameType.GAME_SINGLE) 
					{
						return;
					}
					
					// Moves one pipeMovePosX step whenever at least 0.01 s has gathered. For
					// example, this is 0.1 units per frame at any frame rate below 100 fps.
					currentTime += Time.smoothDeltaTime;
					if(currentTime >= PIPE_MOVE_TIME)
					{	
						myTransform.localPosition += Vector3.left * pipeMovePosX;

						if(isMoving == ePipeLevel.PIPE_LEVEL_MOVE || isMoving == ePipeLevel.PIPE_LEVEL_TWO_MOVE
						   || isMoving == ePipeLevel.PIPE_LEVEL_SLOWLY) {
							// Each step adds pipeMovePosY until 4.0 is reached; at 0.11 per step
							// this takes 37 steps. MOVE and SLOWLY then stop, while TWO_MOVE
							// resets and reverses once, then stops after its second slide.
							if(currentMoveValue >= PIPE_MAX_MOVE_VALUE) {
								if(isMoving == ePipeLevel.PIPE_LEVEL_MOVE || isMoving == ePipeLevel.PIPE_LEVEL_SLOWLY) {
									currentMoveValue = PIPE_MAX_MOVE_VALUE;
									isMoving = ePipeLevel.NONE;
								}
								else {
									movingCount ++;
									if(movingCount >= 2) {
										currentMoveValue = PIPE_MAX_MOVE_VALUE;
										isMoving = ePipeLevel.NONE;
									} else {
										currentMoveValue = 0f;
										isUpMoving = !isUpMoving;
									}
								}

							} else {
								// The slow kind waits until the pipe is left of x 4.5 before it
								// starts sliding.
								if(isMoving ==  ePipeLevel.PIPE_LEVEL_SLOWLY) {
									if(myTransform.localPosition.x <= PIPE_SLOWLY_START_POS_X) {
										currentMoveValue += pipeMovePosY;
										if(isUpMoving) {
											myTransform.localPosition += Vector3.up * pipeMovePosY;
										} else {
											myTransform.localPosition += Vector3.down * pipeMovePosY;
										}
									}
								} else {
									currentMoveValue += pipeMovePosY;
									if(isUpMoving) {
										myTransform.localPosition += Vector3.up * pipeMovePosY;
									} else {
										myTransform.localPosition += Vector3.down * pipeMovePosY;
									}
								}
							}
						}
						
						currentTime = 0f;	
					}
					
					// Off screen. Init also puts y back to 0, which undoes any slide.
					if(myTransform.localPosition.x <= PIPE_END_POS_X)
					{
						isPlay = false;
						Init();
					}
					break;
				
				// Ready and pause reset the pipe and hold it until onMovingStart is called again.
				case eGameState.GAME_READY:
				case eGameState.GAME_PAUSE:
					isPlay = false;
					Init();
					break;
			}
		}
	}
	
	void LateUpdate()
	{
		if(!isPlay) return;		
		if (myGameMgr != null) 
		{
			switch (Constants.gameState) 
			{
				case eGameState.GAME_PLAY:
				case eGameState.GAME_RESULT:
				
					// Scores once per pass, and only during play, when the pipe crosses x -3;
					// up-down levels score without sound.
					if(Constants.gameState == eGameState.GAME_PLAY && !isScore)
					{
						if(myTransform.localPosition.x < ADD_SCORE_POS_X)
						{
							if(Constants.gameLevel == eGameLevel.GAME_UPDOWN || Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL) {
								
							} else {
								OnPlaySound();
							}
							isScore = true;
							myGameMgr.AddScore();
						}
					}
					
					// In a single game each pipe requests one new pipe per pass; isCreate is cleared
					// only by Init.
					if(Constants.gameType == eGameType.GAME_SINGLE && !isCreate)
					{
						if(myTransform.localPosition.x <= addPipePosX)
						{
							isCreate = true;
							myGameMgr.CreatePipe();
						}
					}
					break;
			}
		}
		
	
	}
	
	void OnPlaySound()
	{
		// Skips a new play while the sound is still playing, so rapid scores do not restart it.
		if(Constants.isSound != eSoundOnOff.SOUND_OFF && !scoreSound.isPlaying)
		{
			scoreSound.Play ();
		}
	}
}
