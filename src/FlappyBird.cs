/*
 * Drives one bird, either the local player's (MY_BIRD true), which jumps on any key press, or a
 * remote one that replays y positions queued through delay_Jump. Update runs a per-game-state step
 * machine: a state change resets the sub-state counters so each state's setup block runs once.
 * FixedUpdate turns the BIRD_JUMP_START request set by Jump into an upward force, detects the top
 * of the arc and applies the steady downward pull. ChangeSkin swaps the visible model, its texture
 * and its effect. A wall or ground hit on the local bird calls BirdDead and ends the round.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlappyBird : MonoBehaviour
{
	/// <summary>
	/// Integer values written to the Animator's "State" parameter; Jump, JumpFinish and the state
	/// setups pick among them.
	/// </summary>
	public class BirdAni
	{
		public const int IDLE = 0;
		public const int JUMP_1 = 1;
		public const int JUMP_2 = 2;
		public const int DIE = 3;
		
		public const int JUMP_YELLOW = 4;
		
		public const int JUMP_BLUE = 5;
		public const int JUMP_PURPLE = 6;
		public const int JUMP_PINK = 7;
		public const int JUMP_GREEN = 8;
		public const int JUMP_SKY = 9;
		
		public const int JUMP_BLACK_1 = 10;
		public const int JUMP_BLACK_2 = 11;
	}
	
	/// <summary>
	/// Selects which AudioSource OnPlaySound plays. LEVEL and NONE have no case there, so they play
	/// nothing.
	/// </summary>
	public enum BirdSound
	{
		JUMP = 0,
		DEAD,
		LEVEL,
		COIN,
		
		BAD_JUMP,
		CLASSIC_JUMP,
		
		NONE = 100,
	}
	
	//private
	private const float	BIRD_ROTATION_UP_SPEED = 5.0f;
	private const float	BIRD_ROTATION_SPEED = 2.5f;
	private const float	BIRD_UP_POS_Y = 7.5f;
	private const float	BIRD_MOVE_UPDATE_TIME = 0.02f;
	private const float	BIRD_UPVECTOR_MAX_ROTATION = 84.0f;
	private const string BIRD_ANIMATION_FLAGNAME = "State";
	
	//public
	public int				currentBirdModel = 0;
	public BirdEffect		birdEffect;
	
	/// <summary>
	/// Awake reads indices 0 to 7, so at least eight entries are needed; ChangeSkin indexes it with
	/// the model number from Constants.GetModel.
	/// </summary>
	public GameObject[]		birdModel;
	
	/// <summary>
	/// When false, input, coin and collision handling are skipped and movement comes only from the
	/// mJumpList replay.
	/// </summary>
	public 			bool	MY_BIRD = true;
	public 			float 	BIRD_START_POS_X = -3.0f;
	public 			float 	BIRD_PLAY_POS_X = -3.0f;
	
	//state
	public eBirdState		currentBirdState;
	public int				currentBirdSkin = 0;
	
	/// <summary>
	/// Last game state Update acted on. A mismatch with Constants.gameState resets both sub-state
	/// counters.
	/// </summary>
	private eGameState		currentGameState = eGameState.NONE;
	
	//private
	private float			gameTime = 0;
	private float			resultTime = 0;
	private float			currentRotateValue = 0.0f;
	private float			jumpPositionY = 0.0f;
	/// <summary>
	/// These are defaults. The GAME_PAUSE setup replaces both from the level before play starts.
	/// </summary>
	private float			birdDonwForce = 40.0f;
	private float			birdJumpForce = 780.0f;
	private float			dieDownSpeed = 25.0f;
	
	/// <summary>
	/// Keyed 0 to 7 by model index. The loops that reset animations walk keys 0 to Count-1, so the
	/// keys must stay contiguous from 0.
	/// </summary>
	private Dictionary<int, Animator> m_AnimatorList = new Dictionary<int, Animator>();
	
	private Transform		myTransform;
	private Rigidbody		myRigidbody;
	private GameManager 	myGameMgr;
	
	public AudioSource		jumpSound;
	public AudioSource		jumpBadSound;
	public AudioSource		jumpClassicSound;
	
	public AudioSource		deadSound;
	
	public AudioSource		coinSound;
	
	/// <summary>
	/// Step counters for the current state in Update and FixedUpdate. A value of 0 means the
	/// state's one-time setup has not yet run.
	/// </summary>
	private int 	SUB_STATE_VALUE = 0;
	private int 	SUB_STATE_FIXEDUPDATE_VALUE = 0;
	
	/// <summary>
	/// FIFO of remote y positions. Update removes the head, moves the bird there and jumps.
	/// </summary>
	private List<float> 	mJumpList = new List<float>();
	
	/// <summary>
	/// Time since the last replayed jump; replays are spaced at least 0.05 s apart.
	/// </summary>
	private float 	jumpTime = 0;
	
	public float 	updateTime = 0;
	
	private float 	atherTime;
	
	#region basic
	
	void Awake()
	{
		myTransform = transform;
		myRigidbody = myTransform.GetComponent<Rigidbody>();
		myGameMgr = Camera.main.GetComponent<GameManager>();
		
		m_AnimatorList.Add(0,  birdModel[0].GetComponent<Animator>());
		m_AnimatorList.Add(1,  birdModel[1].GetComponent<Animator>());
		m_AnimatorList.Add(2,  birdModel[2].GetComponent<Animator>());
		m_AnimatorList.Add(3,  birdModel[3].GetComponent<Animator>());
		m_AnimatorList.Add(4,  birdModel[4].GetComponent<Animator>());
		m_AnimatorList.Add(5,  birdModel[5].GetComponent<Animator>());
		m_AnimatorList.Add(6,  birdModel[6].GetComponent<Animator>());
		m_AnimatorList.Add(7,  birdModel[7].GetComponent<Animator>());
	}
	
	void Start()
	{
		Init();
	}
	
	/// <summary>
	/// Puts the bird back at (BIRD_START_POS_X, 10.4) with gravity off, idle state, cleared timers
	/// and an empty replay queue.
	/// </summary>
	private void Init() 
	{
		myRigidbody.useGravity = false;
		myTransform.localPosition = new Vector3(BIRD_START_POS_X, 10.4f, 0.0f);
		// -1 matches no skin, so the next ChangeSkin call with any skin passes its change check
		// and reapplies model, texture and effect.
		currentBirdSkin = -1;
		currentBirdState = eBirdState.BIRD_IDLE;
		Constants.birdMgrSubState = 0;
		
		currentRotateValue = 0.0f;
		jumpPositionY = 0.0f;
		
		currentGameState = eGameState.GAME_READY;
		
		SUB_STATE_VALUE = 0;
		SUB_STATE_FIXEDUPDATE_VALUE = 0;
		
		gameTime = 0;
		resultTime = 0;
		
		mJumpList.Clear();
		
		jumpTime = 0;
		
		RotateForward();	
	}
	
	/// <summary>
	/// Only y comes from the caller. x is pinned to BIRD_PLAY_POS_X and z to 0.
	/// </summary>
	public void setLocalPosition(float y)
	{
		myTransform.localPosition = new Vector3(BIRD_PLAY_POS_X, y, 0.0f);
	}
	
	public void delay_Jump(float y)
	{
		mJumpList.Add(y);
	}
	
	#endregion
	
	#region bird state
	
	/// <summary>
	/// Only requests the jump. The force is applied in the next FixedUpdate in PLAY or RESULT,
	/// which moves the state on to BIRD_JUMP. The animation and sound depend on the model, and the
	/// hat models also play their effect.
	/// </summary>
	public void Jump()
	{
		BirdSound id = BirdSound.JUMP;
		
		currentBirdState = eBirdState.BIRD_JUMP_START;
		jumpPositionY = gameObject.transform.localPosition.y;
		
		int birdModel = Constants.GetModel( currentBirdSkin );
		
		// Among plain models only the red skin gets JUMP_1 here. Other plain skins keep their
		// current animation until JumpFinish.
		if( birdModel == BirdModel.NORMAL )
		{	
			if( currentBirdSkin == eBirdSkin.BIRD_RED ) 
			{
				m_AnimatorList[BirdModel.NORMAL].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
			}
		}
		else if( birdModel == BirdModel.CLASSIC )
		{
			id = BirdSound.CLASSIC_JUMP;
			m_AnimatorList[BirdModel.CLASSIC].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
		}
		else if( birdModel == BirdModel.BAD )
		{
			id = BirdSound.BAD_JUMP;
			m_AnimatorList[BirdModel.BAD].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
		}
		else if( birdModel == BirdModel.NORMAL_ELVIS )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_ELVIS_RED )
			{
				m_AnimatorList[BirdModel.NORMAL_ELVIS].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
			}
			
			if ( birdEffect != null )
			{
				birdEffect.PlayEffect();
			}
		}
		else if( birdModel == BirdModel.NORMAL_GOGGLE )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_GOGGLE_BLUE ) 
			{
				
			}
			else
			{
				m_AnimatorList[BirdModel.NORMAL_GOGGLE].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
			}
			
			if ( birdEffect != null )
			{
				birdEffect.PlayEffect();
			}
		}
		else if( birdModel == BirdModel.NORMAL_MOZART )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_MOZART_PURPLE ) 
			{
				
			}
			else
			{
				m_AnimatorList[BirdModel.NORMAL_MOZART].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
			}
			
			if ( birdEffect != null )
			{
				birdEffect.PlayEffect();
			}
		}
		else if( birdModel == BirdModel.NORMAL_ROMAN )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_ROMAN_RED )
			{
				m_AnimatorList[BirdModel.NORMAL_ROMAN].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
			}
			
			if ( birdEffect != null )
			{
				birdEffect.PlayEffect();
			}
		}
		else if( birdModel == BirdModel.NORMAL_VIKINGHELM )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_YELLOW ) 
			{
				
			}
			else
			{
				m_AnimatorList[BirdModel.NORMAL_VIKINGHELM].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_1);
			}
			
			if ( birdEffect != null )
			{
				birdEffect.PlayEffect();
			}
		}
		else
		{
			
		}
		
		// Classic and bad models swap the sound to their own; every other model keeps the default
		// JUMP.
		OnPlaySound( id );
	}

	/// <summary>
	/// Called from FixedUpdate when the rising bird starts falling. Setting BIRD_JUMP_FINISH stops
	/// that check from firing again until the next jump.
	/// </summary>
	public void JumpFinish()
	{
		currentBirdState = eBirdState.BIRD_JUMP_FINISH;
		
		int birdModel = Constants.GetModel( currentBirdSkin );
		
		// Colour-specific clips exist only for some skins. For example, a plain yellow bird gets
		// JUMP_YELLOW (4), and an unlisted plain skin falls back to IDLE.
		if( birdModel == BirdModel.NORMAL )
		{	
			if( currentBirdSkin == eBirdSkin.BIRD_RED ) 
			{
				m_AnimatorList[BirdModel.NORMAL].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_YELLOW ) 
			{
				m_AnimatorList[BirdModel.NORMAL].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_YELLOW);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_PURPLE ) 
			{
				m_AnimatorList[BirdModel.NORMAL].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_PURPLE);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_GREEN ) 
			{
				m_AnimatorList[BirdModel.NORMAL].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_GREEN);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_SKY ) 
			{
				m_AnimatorList[BirdModel.NORMAL].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_SKY);
			}
			else 
			{
				m_AnimatorList[BirdModel.NORMAL].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.IDLE);
			}
			
		}
		else if( birdModel == BirdModel.CLASSIC )
		{
			m_AnimatorList[BirdModel.CLASSIC].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
		}
		else if( birdModel == BirdModel.BAD )
		{
			m_AnimatorList[BirdModel.BAD].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
			
		}
		else if( birdModel == BirdModel.NORMAL_ELVIS )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_ELVIS_RED )
			{
				m_AnimatorList[BirdModel.NORMAL_ELVIS].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_ELVIS_YELLOW ) 
			{
				m_AnimatorList[BirdModel.NORMAL_ELVIS].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_YELLOW);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_ELVIS_PURPLE ) 
			{
				m_AnimatorList[BirdModel.NORMAL_ELVIS].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_PURPLE);
			}
		}
		else if( birdModel == BirdModel.NORMAL_GOGGLE )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_GOGGLE_BLUE ) 
			{
			}
			else
			{
				m_AnimatorList[BirdModel.NORMAL_GOGGLE].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
			}
		}
		else if( birdModel == BirdModel.NORMAL_MOZART )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_MOZART_PURPLE ) 
			{
				m_AnimatorList[BirdModel.NORMAL_MOZART].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_PURPLE);
			}
			else
			{
				m_AnimatorList[BirdModel.NORMAL_MOZART].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
			}
		}
		else if( birdModel == BirdModel.NORMAL_ROMAN )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_ROMAN_RED ) 
			{
				m_AnimatorList[BirdModel.NORMAL_ROMAN].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_ROMAN_YELLOW ) 
			{
				m_AnimatorList[BirdModel.NORMAL_ROMAN].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_YELLOW);
			}
			else if( currentBirdSkin == eBirdSkin.BIRD_ROMAN_PURPLE ) 
			{
				m_AnimatorList[BirdModel.NORMAL_ROMAN].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_PURPLE);
			}
		}
		else if( birdModel == BirdModel.NORMAL_VIKINGHELM )
		{
			if( currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_YELLOW ) 
			{
				m_AnimatorList[BirdModel.NORMAL_VIKINGHELM].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_YELLOW);
			}
			else
			{
				m_AnimatorList[BirdModel.NORMAL_VIKINGHELM].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.JUMP_2);
			}
		}
		else
		{
			
		}
	}
	
	public void JumpFinish_Update()
	{
	}
	
	/// <summary>
	/// The early return keeps the sound, forces and network message from repeating on a second
	/// call.
	/// </summary>
	public void BirdDead()
	{
		// 중복 처리 방지
		if (currentBirdState == eBirdState.BIRD_DIE)
			return;


		currentBirdState = eBirdState.BIRD_DIE;
		OnPlaySound( BirdSound.DEAD );
		
		// Gravity plus a solid collider make the body fall and land physically instead of passing
		// through as a trigger.
		myRigidbody.useGravity = true;	
		myTransform.collider.isTrigger = false;
		
		// Only the local bird shakes the camera. In multiplayer it also broadcasts its final score
		// and y with the jump flag false.
		if (MY_BIRD) {
			Camera.main.GetComponent<CameraShake>().shake = 0.3f;
			Camera.main.GetComponent<CameraShake>().isShake = true;
			
			if (Constants.gameType == eGameType.GAME_MULTIPLAY )
			{
				RoomConnector.Instance.SendMessageToAll(eMessage.MSG_GAME_INFO, myGameMgr.GetScore(), false , 0.0f, myTransform.localPosition.y);
			}
		}else {
		}
		
		// Impulse-like push down and to the left so the body tumbles away from the pipes.
		myRigidbody.AddForce(Vector3.down * 900);
		myRigidbody.AddForce(Vector3.left * 250);
		
		if ( birdEffect != null )
		{
			birdEffect.StopEffect();
		}
	}
	
	/// <summary>
	/// Same end state as BirdDead, but with no sound, camera shake, push or effect stop.
	/// </summary>
	public void BirdWinResult()
	{
		// 중복 처리 방지
		if (currentBirdState == eBirdState.BIRD_DIE)
			return;
		
		
		currentBirdState = eBirdState.BIRD_DIE;
		
		myRigidbody.useGravity = true;		
		myTransform.collider.isTrigger = false;
		
		if (MY_BIRD) {

			
			if (Constants.gameType == eGameType.GAME_MULTIPLAY )
			{
				RoomConnector.Instance.SendMessageToAll(eMessage.MSG_GAME_INFO, myGameMgr.GetScore(), false , 0.0f, myTransform.localPosition.y);
			}
		}else {
		}
	}
	#endregion
	
	#region update
	
	void Update()
	{
		if (myGameMgr != null) {
		
			// Update compares against its own copy so every state's setup runs once per entry,
			// including re-entry after leaving.
			if( currentGameState != Constants.gameState )
			{
				SUB_STATE_VALUE = 0;
				SUB_STATE_FIXEDUPDATE_VALUE = 0;
				currentGameState = Constants.gameState;	
			}
			
			switch(currentGameState)
			{
			case eGameState.GAME_READY:
				
				// The first READY frame resets the bird and sets every animator to IDLE. Later
				// frames call ChangeSkin each frame, which does work only when the skin differs.
				if( SUB_STATE_VALUE == 0 )
				{
					// Init clears the skin index, so the ChangeSkin call on the following frames
					// activates the wanted model, texture and effect again.
					Init();
					
					for( int i = 0; i < m_AnimatorList.Count; i++)
					{
						m_AnimatorList[i].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.IDLE);
					}
					
					
					
					SUB_STATE_VALUE++;
				}else{
				
					ChangeSkin( Constants.multiBirdSkin );
				}
				
				break;
				
			case eGameState.GAME_PAUSE:
				
				
				// The bird is pinned here on every PAUSE frame, not just on entry.
				myTransform.localPosition = new Vector3(BIRD_PLAY_POS_X, 10.4f , 0.0f);
				
				// One-time pause setup: remote birds become triggers, the bird idles, forces come
				// from the level, and the skin is applied.
				if( SUB_STATE_VALUE == 0 )
				{
					
					if ( !MY_BIRD )
					{
						myTransform.collider.isTrigger = true;
					}
					currentBirdState = eBirdState.BIRD_IDLE;
					
					// For example, INFERNO gives a 55 downward pull and an 844 jump force. UPDOWN
					// modes keep the 42 pull but jump with 806.
					if (Constants.gameLevel == eGameLevel.GAME_EASY)
					{
						birdDonwForce = 42.0f;
						birdJumpForce = 735.0f;
					}
					else if (Constants.gameLevel == eGameLevel.GAME_NORMAL)
					{
						birdDonwForce = 42.0f;
						birdJumpForce = 735.0f;
					}
					else if (Constants.gameLevel == eGameLevel.GAME_HELL)
					{
						birdDonwForce = 42.0f;
						birdJumpForce = 735.0f;
					}
					else if (Constants.gameLevel == eGameLevel.GAME_INFERNO)
					{
						birdDonwForce = 55.0f;
						birdJumpForce = 844.0f;
					} 
					else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN)
					{
						birdDonwForce = 42.0f;
						birdJumpForce = 806.0f;
					} 
					else if (Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
					{
						birdDonwForce = 42.0f;
						birdJumpForce = 806.0f;
					} 
					else {
						birdDonwForce = 42.0f;
						birdJumpForce = 735.0f;
					}
					
					// In multiplayer the remote bird takes the other player's skin; single-player
					// always uses multiBirdSkin.
					if( Constants.gameType == eGameType.GAME_MULTIPLAY )
					{
						if( MY_BIRD )
						{
							ChangeSkin( Constants.multiBirdSkin );
						}else{
							ChangeSkin( Constants.multiOtherBirdSkin );
						}
					}else{
						ChangeSkin( Constants.multiBirdSkin );
					}
					
					for( int i = 0; i < m_AnimatorList.Count; i++)
					{
						m_AnimatorList[i].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.IDLE);
					}
					
					
					RotateForward();
					
					gameTime = 0;
					updateTime = 0;
					
					SUB_STATE_VALUE++;
				}
				
				break;
				
			case eGameState.GAME_PLAY:
			case eGameState.GAME_RESULT:
				
				// gameTime restarts at 0 on the first PLAY frame and grows from the second. It is
				// not advanced in RESULT.
				if( Constants.gameState == eGameState.GAME_PLAY )
				{
					if( SUB_STATE_VALUE == 0 )
					{
						gameTime = 0;
					
						SUB_STATE_VALUE++;
						
					}else{
					
						gameTime += Time.smoothDeltaTime;
					
					}
				}
				else if( Constants.gameState == eGameState.GAME_RESULT )
				{
					// The DIE animation is set once, and only for a bird that has already died.
					if (currentBirdState == eBirdState.BIRD_DIE) {
						if (SUB_STATE_VALUE == 0 )
						{
							for( int i = 0; i < m_AnimatorList.Count; i++)
							{
								m_AnimatorList[i].SetInteger(BIRD_ANIMATION_FLAGNAME, BirdAni.DIE);
							}
						
							SUB_STATE_VALUE++;
						}
					}
				}
				
				
				
				// A living bird keeps responding in RESULT too, since this block runs for both
				// states.
				if( currentBirdState != eBirdState.BIRD_DIE )
				{
					
					if( currentBirdState == eBirdState.BIRD_JUMP_FINISH )
					{
						JumpFinish_Update();
					}
						
					if (MY_BIRD) {
					
						// In multiplayer each jump is broadcast with the jump flag true, the
						// elapsed play time and the y at the moment of the jump.
						if (Input.anyKeyDown) {
							Jump();
							
							if (Constants.gameType == eGameType.GAME_MULTIPLAY )
							{
								RoomConnector.Instance.SendMessageToAll(eMessage.MSG_GAME_INFO, myGameMgr.GetScore(), true , gameTime, myTransform.localPosition.y);
								
							}
						}
						
						// Below 7 the camera is moved down and above 9 moved up, on every frame
						// that holds. Between them nothing is called.
						if (gameObject.transform.localPosition.y < 7.0f) {
							myGameMgr.CameraDownAction();
						}
						
						if (gameObject.transform.localPosition.y > 9.0f) {
							myGameMgr.CameraUpAction();
						}
					}else{
					
						// At most one queued position is used per 0.05 s. For example, three
						// positions arriving together replay over three such intervals, each
						// teleporting the bird before jumping.
						if( mJumpList.Count > 0 )
						{
							jumpTime += Time.smoothDeltaTime;
							
							if( jumpTime >= 0.05f )
							{
								jumpTime = 0;
								
								setLocalPosition( mJumpList[0] );
								mJumpList.RemoveAt(0);
								
								Jump();
							}
						}
						
					}
					
				}
				
				break;
				
				
			}
		
			
		}
	}
	
	/// <summary>
	/// Reads Constants.gameState directly. The counter that limits the READY and PAUSE zeroing to
	/// once is reset in Update when the state changes.
	/// </summary>
	void FixedUpdate()
	{
		if (myGameMgr != null) {
			
			switch(Constants.gameState)
			{
			case eGameState.GAME_READY:
				
				if( SUB_STATE_FIXEDUPDATE_VALUE == 0 )
				{
					myRigidbody.useGravity = false;
					myRigidbody.velocity = Vector3.zero;
					
					SUB_STATE_FIXEDUPDATE_VALUE++;
				}
				break;
				
				
			case eGameState.GAME_PAUSE:
				
				if( SUB_STATE_FIXEDUPDATE_VALUE == 0 )
				{
					myRigidbody.useGravity = false;
					myRigidbody.velocity = Vector3.zero;
					
					SUB_STATE_FIXEDUPDATE_VALUE++;
				}
				
				break;
				
			case eGameState.GAME_PLAY:
			case eGameState.GAME_RESULT:
				

				// Velocity is zeroed first, so every jump starts from rest and gives the same lift
				// no matter how fast the bird was falling.
				if (currentBirdState == eBirdState.BIRD_JUMP_START) {
					myRigidbody.velocity = Vector3.zero;
					myRigidbody.AddForce(Vector3.up * birdJumpForce);
					currentBirdState = eBirdState.BIRD_JUMP;
				}

				if (currentBirdState == eBirdState.BIRD_JUMP) {
					// True once the body moves straight down, i.e. once the downward pull has
					// overcome the jump's upward speed.
					if( myRigidbody.velocity.normalized == Vector3.down )
					{
						JumpFinish();
					}
				}
				
				// The remote bird gets no pull until 0.5 s of play have passed.
				if (MY_BIRD) {
					myRigidbody.AddForce(Vector3.down * birdDonwForce);
				}else{
					
					if( gameTime >= 0.5f )
					{
						myRigidbody.AddForce(Vector3.down * birdDonwForce);
					}
				}
				
				break;
				
			}
		}
	}
	
	#endregion
	
	#region change skin
	
	/// <summary>
	/// Does nothing when the skin is unchanged. Otherwise it hides every model, shows the one for
	/// the skin, loads that colour's texture through Resources.Load and resets the effect. A skin
	/// in no colour group keeps the texture already on the model.
	/// </summary>
	public void ChangeSkin(int skin) 
	{
		if( currentBirdSkin != skin )
		{
			currentBirdSkin = skin;
		
			for( int i = 0; i < birdModel.Length; i++)
			{
				birdModel[i].SetActive(false);
			}
			
			int modelIndex = Constants.GetModel( currentBirdSkin );
			
			this.birdModel[modelIndex].SetActive(true);
			
		
			if(currentBirdSkin == eBirdSkin.BIRD_RED || currentBirdSkin == eBirdSkin.BIRD_ELVIS_RED || currentBirdSkin == eBirdSkin.BIRD_GOGGLE_RED || currentBirdSkin == eBirdSkin.BIRD_ROMAN_RED || currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_RED )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BIRD_RED_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BIRD_BLUE || currentBirdSkin == eBirdSkin.BIRD_GOGGLE_BLUE || currentBirdSkin == eBirdSkin.BIRD_MOZART_BLUE  )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BIRD_BLUE_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BIRD_YELLOW || currentBirdSkin == eBirdSkin.BIRD_ELVIS_YELLOW || currentBirdSkin == eBirdSkin.BIRD_ROMAN_YELLOW || currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_YELLOW  )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BIRD_YELLOW_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BIRD_PURPLE || currentBirdSkin == eBirdSkin.BIRD_ELVIS_PURPLE || currentBirdSkin == eBirdSkin.BIRD_ROMAN_PURPLE || currentBirdSkin == eBirdSkin.BIRD_MOZART_PURPLE  )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BIRD_PURPLE_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BIRD_GREEN || currentBirdSkin == eBirdSkin.BIRD_GOGGLE_GREEN || currentBirdSkin == eBirdSkin.BIRD_MOZART_GREEN  )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BIRD_GREEN_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BIRD_SKY || currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_SKY  )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BIRD_SKY_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.CLASSIC_RED )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.CLASSIC_RED_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.CLASSIC_BLUE )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.CLASSIC_BLUE_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.CLASSIC_YELLOW )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.CLASSIC_YELLOW_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.CLASSIC_PURPLE )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.CLASSIC_PURPLE_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.CLASSIC_GREEN )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.CLASSIC_GREEN_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.CLASSIC_SKY )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.CLASSIC_SKY_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BAD_RED )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BAD_RED_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BAD_BLUE )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BAD_BLUE_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BAD_YELLOW )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BAD_YELLOW_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BAD_PURPLE )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BAD_PURPLE_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BAD_GREEN )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BAD_GREEN_IMAGE_PATH) as Texture;
			}
			else if(currentBirdSkin == eBirdSkin.BAD_SKY )
			{
				this.birdModel[modelIndex].renderer.material.mainTexture = Resources.Load(Constants.BAD_SKY_IMAGE_PATH) as Texture;
			}
			else
			{
				
			}
			
			//effect
			if( birdEffect != null )
			{
				// The old effect is always stopped; a new one starts only for goggle, viking helm,
				// mozart and elvis or roman skins.
				birdEffect.StopEffect();
				
				
				if(currentBirdSkin == eBirdSkin.BIRD_GOGGLE_RED || currentBirdSkin == eBirdSkin.BIRD_GOGGLE_BLUE || currentBirdSkin == eBirdSkin.BIRD_GOGGLE_GREEN )
				{
					birdEffect.InitEffect( BirdEffect.Effects.Effects_Smoke );
				}
				else if( currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_RED || currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_YELLOW || currentBirdSkin == eBirdSkin.BIRD_VIKINGHELM_SKY )
				{
					birdEffect.InitEffect( BirdEffect.Effects.Effects_Water );
				}
				else if( currentBirdSkin == eBirdSkin.BIRD_MOZART_BLUE || currentBirdSkin == eBirdSkin.BIRD_MOZART_GREEN || currentBirdSkin == eBirdSkin.BIRD_MOZART_PURPLE )
				{
					birdEffect.InitEffect( BirdEffect.Effects.Effects_Quaver );
				}
				else if( currentBirdSkin == eBirdSkin.BIRD_ELVIS_RED || currentBirdSkin == eBirdSkin.BIRD_ELVIS_YELLOW || currentBirdSkin == eBirdSkin.BIRD_ELVIS_PURPLE )
				{
					birdEffect.InitEffect( BirdEffect.Effects.Effects_Star );
				}
				else if( currentBirdSkin == eBirdSkin.BIRD_ROMAN_RED || currentBirdSkin == eBirdSkin.BIRD_ROMAN_YELLOW || currentBirdSkin == eBirdSkin.BIRD_ROMAN_PURPLE )
				{
					birdEffect.InitEffect( BirdEffect.Effects.Effects_Laurel );
				}
				
			}
			
		}
	}
	
	public void ChangeSkin_Random() 
	{
		int random = 0;
		
		if( Constants.isLockBird > 0 )
		{
			// Range with int bounds excludes the upper bound, so the pick is 0 to 3 when
			// isLockBird is positive and 0 to 2 otherwise.
			random = UnityEngine.Random.Range(0, 4);
		}else{
			random = UnityEngine.Random.Range(0, 3);
		}
		
		if( currentBirdSkin == random ) return;
		
		ChangeSkin( random );
	}
	#endregion
	
	#region rotate bird
	
	/// <summary>
	/// Clears the tilt and the stored rotation value together.
	/// </summary>
	private void RotateForward() 
	{
		currentRotateValue = 0.0f;
		myTransform.rotation = Quaternion.identity;
	}
	
	#endregion
	
	#region ontrigger	
		
	/// <summary>
	/// Remote birds ignore coins so a pickup is counted only by the local player's bird.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{
		if( MY_BIRD == false )
		{
			return;
		}
	
		if (other.transform.tag == "Coin" && myGameMgr != null) {
			OnPlaySound( BirdSound.COIN );
			myGameMgr.AddCoin();
		}
	}
	
	#endregion
	
	#region oncollision
	/// <summary>
	/// Only the local bird can end the round. The state check keeps repeated contacts after death
	/// from reporting again.
	/// </summary>
	void OnCollisionEnter(Collision collision) 
	{
		if( MY_BIRD == false )
		{
			return;
		}
		
		// Multiplayer resets the camera and hands the result off to GameManager; single-player
		// switches straight to GAME_RESULT.
		if (collision.transform.tag == "Wall" || collision.transform.tag == "Ground") {
			if(myGameMgr != null) {
				if (currentBirdState != eBirdState.BIRD_DIE)
				{
					
					BirdDead();
				
					if (Constants.gameType == eGameType.GAME_MULTIPLAY) {
						myGameMgr.CameraInitPosition();
						myGameMgr.SendResultMsg();
					} else {
						myGameMgr.SetGameState(eGameState.GAME_RESULT);
					}
				}
			}
		}
	}
	#endregion
	
	
	/// <summary>
	/// Plays nothing when sound is off.
	/// </summary>
	private void OnPlaySound( BirdSound id )
	{
		if( Constants.isSound != eSoundOnOff.SOUND_OFF )
		{
			switch( id )
			{
			case BirdSound.JUMP:
				
				jumpSound.Play();
				
				break;
				
			case BirdSound.BAD_JUMP:
				
				jumpBadSound.Play();
				
				break;
				
			case BirdSound.CLASSIC_JUMP:
				
				jumpClassicSound.Play();
				
				break;
				
			case BirdSound.DEAD:
				
				// The death sound is not restarted while it is already playing.
				if (!deadSound.isPlaying) deadSound.Play();
				
				break;
				
			case BirdSound.COIN:
				
				if( coinSound != null )
				{
					// Stopping first restarts the clip, so rapid pickups each play from the
					// beginning.
					coinSound.Stop();
					coinSound.Play();
				}
				
				break;
				
			}
		}
	}
}
