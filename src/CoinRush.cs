/*
 * Moves a spawned object left in fixed steps during play, destroys it past the left edge or when
 * the game goes back to ready or pause, and in single-player asks GameManager for the next pipe
 * once it crosses a set x. Awake offsets the spawn position, Start picks the step size from the
 * level, Update moves and destroys, and LateUpdate starts the follow-up spawn, which isCreate
 * limits to once per instance.
 */
using UnityEngine;

public class CoinRush : MonoBehaviour
{
	private const float PIPE_MOVE_SPEED = 10.0f;
	private const float PIPE_START_POS_X = 13.0f;
	private const float PIPE_END_POS_X = -13.5f;
	private const float PIPE_MOVE_TIME = 0.01f;
	
	private const float ADD_SCORE_POS_X = -3.0f;
	private const float ADD_PIPE_POS_X = -2.5f;
	
	private bool  isCreate;
	private float currentTime;
	
	/// <summary>
	/// Distance of each step. It is 0.13 only for single-player inferno and 0.1 otherwise.
	/// </summary>
	private float pipeMovePosX = 0.1f;

	private GameManager myGameMgr;
	private Transform myTransform;
	
	void Awake() 
	{
		myGameMgr = Camera.main.GetComponent<GameManager>();
		myTransform = transform;
		myTransform.localPosition += Vector3.right * PIPE_START_POS_X;
	}
	
	void Start()
	{		
		if( Constants.gameType == eGameType.GAME_SINGLE )
		{
			if( Constants.gameLevel == eGameLevel.GAME_EASY )
			{
				pipeMovePosX = 0.1f;
			}
			else if (Constants.gameLevel == eGameLevel.GAME_NORMAL)
			{
				pipeMovePosX = 0.1f;
			}
			else if (Constants.gameLevel == eGameLevel.GAME_HELL)
			{
				pipeMovePosX = 0.1f;
			}
			else if (Constants.gameLevel == eGameLevel.GAME_INFERNO)
			{
				pipeMovePosX = 0.13f;
			} 
			else 
			{
				pipeMovePosX = 0.1f;
			}
		}
		else 
		{
			pipeMovePosX = 0.1f;
		}
		

		isCreate = false;
		
		currentTime = 0;
	}
	
	void Update()
	{
		if (myGameMgr != null) 
		{
			switch(Constants.gameState)
			{
				case eGameState.GAME_PLAY:
				case eGameState.GAME_RESULT:

					if(	Constants.gameState == eGameState.GAME_RESULT && 
						Constants.gameType == eGameType.GAME_SINGLE )
					{
						return;
					}
					
					currentTime += Time.smoothDeltaTime;
					
					// At most one step happens per frame. At 60 fps (about 0.0167 s per frame) the
					// 0.01 s threshold is passed every frame, so the object moves 0.1 per frame,
					// about 6 units per second.
					if( currentTime >= PIPE_MOVE_TIME )
					{
						myTransform.localPosition += Vector3.left * pipeMovePosX;
						currentTime = 0;
					}
				
					if (myTransform.localPosition.x <= PIPE_END_POS_X) 
					{
						Destroy( myTransform.gameObject );
					}
					
					
				break;
			
				case eGameState.GAME_READY:
				case eGameState.GAME_PAUSE:
				
					Destroy( myTransform.gameObject );
					
				break;
				
			}
		
			
		}
	}
	
	void LateUpdate()
	{
		if (myGameMgr != null)
		{
			switch(Constants.gameState)
			{
				case eGameState.GAME_PLAY:
				case eGameState.GAME_RESULT:
					
					if( Constants.gameType == eGameType.GAME_SINGLE )
					{
						if( isCreate == false )
						{
							if (myTransform.localPosition.x <= ADD_PIPE_POS_X) 
							{
								isCreate = true;
								
								myGameMgr.CreatePipe();
							
							}
						}
					}
					
					break;
			
			}
			
			
		}
	}
	
}
