/*
 * Moves one pipe column with a fixed opening from x 13 to x -13, with no vertical slide. init
 * resets it, turns every coin back on, sets the step size and gap from Constants.gameLevel and
 * pipeNumber, and applies GameManager's pipe skin. After onMovingStart, Update steps the column
 * left. LateUpdate scores it at x -3 and, in single games, requests the next pipe at x -2.5.
 * Leaving the screen, or a ready or pause state, sends it back through init.
 */
using UnityEngine;

public class Pipes : MonoBehaviour 
{
	public bool isPlay;
	
	const float PIPE_MOVE_SPEED = 10f;
	const float PIPE_START_POS_X = 13f;
	const float PIPE_END_POS_X = -13f;
	const float PIPE_MOVE_TIME = 0.01f;
	
	const float ADD_SCORE_POS_X = -3f;
	const float ADD_PIPE_POS_X = -2.5f;
	
	float pipeMovePosX = 0.1f;
	float pipeGap = 20.65f;
	
	bool isScore = false;
	bool isCreate = false;
	
	float currentTime;
	
	GameManager myGameMgr;
	Transform myTransform;
	
	public Transform topBodyTransform;
	public Transform bottomBodyTransform;
	
	public AudioSource scoreSound;
	
	public Texture[] pipeTextures;

	public Coin[] coins;
	
	/// <summary>
	/// Selects the gap reduction in init. Values 1, 2 and 3 subtract level-specific amounts, and
	/// any other value keeps the level's base gap.
	/// </summary>
	public int pipeNumber = 1;

	void Awake()
	{
		myGameMgr = Camera.main.GetComponent<GameManager> (); 
		myTransform = transform;
	}
	
	void Start()
	{
		myTransform.position = new Vector3(PIPE_START_POS_X, 0f, 0f) ;
	}
	
	public void init()
	{
		isScore = false;
		isCreate = false;
		isPlay = false;
		
		currentTime = 0f;
		
		myTransform.position = new Vector3 (PIPE_START_POS_X, 0f, 0f);

		// Coins are turned back on at every reset, so each pass starts with all coins active.
		for(int i = 0; i < coins.Length; i++) {
			coins[i].gameObject.SetActive(true);
		}
		
		// set gameLevel pipe size
		if(Constants.gameLevel == eGameLevel.GAME_EASY)
		{
			// The gap is the level base minus the pipeNumber offset; for example, easy with
			// pipeNumber 1 gives 11.8 - 0.7 = 11.1. Unlisted levels use the normal values.
			pipeMovePosX = 0.1f;
			pipeGap = 11.8f;
			
			if(pipeNumber == 1)
			{
				pipeGap = pipeGap - 0.7f;
			}
			else if(pipeNumber == 2)
			{
				pipeGap = pipeGap - 0.35f;
			}
			else if(pipeNumber == 3)
			{
				pipeGap =pipeGap - 1.2f;
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_NORMAL)
		{
			pipeMovePosX = 0.1f;
			pipeGap = 10.65f;
			
			if(pipeNumber == 1)
			{
				pipeGap = pipeGap - 0.8f;
			}
			else if(pipeNumber == 2)
			{
				pipeGap = pipeGap - 0.4f;
			}
			else if(pipeNumber == 3)
			{
				pipeGap =pipeGap - 1.2f;
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_HELL)
		{
			pipeMovePosX = 0.1f;
			pipeGap = 10.25f;
			
			if(pipeNumber == 1)
			{
				pipeGap = pipeGap - 0.9f;
			}
			else if(pipeNumber == 2)
			{
				pipeGap = pipeGap - 0.45f;
			}
			else if(pipeNumber == 3)
			{
				pipeGap =pipeGap - 1.25f;
			}
		}
		else if(Constants.gameLevel == eGameLevel.GAME_INFERNO)
		{
			// Inferno is the only level with a larger step, 0.13 per movement step.
			pipeMovePosX = 0.13f;
			pipeGap = 10.3f;
			
			if(pipeNumber == 1)
			{
				pipeGap = pipeGap - 0.9f;
			}
			else if(pipeNumber == 2)
			{
				pipeGap = pipeGap - 0.45f;
			}
			else if(pipeNumber == 3)
			{
				pipeGap =pipeGap - 1.25f;
			}
		}
		else
		{
			pipeMovePosX = 0.1f;
			pipeGap = 10.65f;
			
			if(pipeNumber == 1)
			{
				pipeGap = pipeGap - 0.8f;
			}
			else if(pipeNumber == 2)
			{
				pipeGap = pipeGap - 0.4f;
			}
			else if(pipeNumber == 3)
			{
				pipeGap =pipeGap - 1.2f;
			}
		}
		
		// Skins map in pairs onto the three textures; any other skin keeps the current texture.
		if(myGameMgr.GetPipeSkin() == ePipeSkin.NONE || myGameMgr.GetPipeSkin() == ePipeSkin.WOOD_NORMAL)
		{
			topBodyTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[0];
			bottomBodyTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[0];
		}
		else if(myGameMgr.GetPipeSkin() == ePipeSkin.PIPE_TWO || myGameMgr.GetPipeSkin() == ePipeSkin.WOOD_TWO)
		{
			topBodyTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[1];
			bottomBodyTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[1];
		}
		else if(myGameMgr.GetPipeSkin() == ePipeSkin.PIPE_THREE || myGameMgr.GetPipeSkin() == ePipeSkin.WOOD_THREE)
		{
			topBodyTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[2];
			bottomBodyTransform.GetComponent<Renderer>().material.mainTexture = pipeTextures[2];
		}
		
		// Only the top body is placed, so its local y sets the opening; bottomBodyTransform is not
		// repositioned here.
		topBodyTransform.localPosition = new Vector3 (0f, pipeGap, 0f);
	}
	
	public void onMovingStart()
	{
		isPlay = true;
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
					
					// Single games freeze pipes on the result screen; other game types keep them
					// moving.
					if(Constants.gameState == eGameState.GAME_RESULT && Constants.gameType == eGameType.GAME_SINGLE) 
					{
						return;
					}
					
					// Moves one pipeMovePosX step per frame once 0.01 s has gathered. The counter
					// resets to zero instead of carrying the remainder over.
					currentTime += Time.smoothDeltaTime;
					if(currentTime >= PIPE_MOVE_TIME)
					{	
						myTransform.localPosition += Vector3.left * pipeMovePosX;
						
						currentTime = 0f;	
					}
					
					// Reaching x -13 resets the column to x 13, where it waits for onMovingStart.
					if(myTransform.localPosition.x <= PIPE_END_POS_X)
					{
						isPlay = false;
						this.init();
					}
					break;
				
				// Ready and pause reset the column and hold it until onMovingStart is called
				// again.
				case eGameState.GAME_READY:
				case eGameState.GAME_PAUSE:
					isPlay = false;
					this.init();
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
				
					// Scores once per pass, only during play, when the column passes x -3.
					if(Constants.gameState == eGameState.GAME_PLAY && !isScore)
					{
						if(myTransform.localPosition.x < ADD_SCORE_POS_X)
						{
							OnPlaySound();
							
							isScore = true;
							myGameMgr.AddScore();
						}
					}
					
					// isCreate limits a single game to one CreatePipe request per pass. The
					// request fires at x -2.5, which the column reaches just before the score
					// point.
					if(Constants.gameType == eGameType.GAME_SINGLE && !isCreate)
					{
						if(myTransform.localPosition.x <= ADD_PIPE_POS_X)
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
		if(Constants.isSound != eSoundOnOff.SOUND_OFF && !scoreSound.isPlaying)
		{
			scoreSound.Play ();
		}
	}
}
