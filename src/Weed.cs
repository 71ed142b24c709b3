/*
 * Scrolls a weed strip leftward like the sky layer but with larger steps, wrapping from
 * GROUND_END_POS back to GROUND_START_POS. Pause puts Weed_1 and Weed_2 back at their start
 * offsets and picks the step for the current level. Movement reads the static Constants state and
 * does nothing without a GameManager on the main camera.
 */
using UnityEngine;

public class Weed : MonoBehaviour
{
		
	[SerializeField]
	private float BASE_X;
	[SerializeField]
	private float BASE_Z;

	[SerializeField]
	private float GROUND_START_POS = 16.0f;
	[SerializeField]
	private float GROUND_END_POS = -16.0f;
	[SerializeField]
	private float GROUND_MOVE_TIME = 0.01f;

	[SerializeField]
	private float BASE_Y = 1;
	/// <summary>
	/// Set only while paused, so 0.05 is used until the first pause.
	/// </summary>
	private float groundMovePosX = 0.05f;
	private float currentTime;
	private GameManager myGameMgr;

	void Awake()
	{
		myGameMgr = Camera.main.GetComponent<GameManager>();
	}

	void Start ()
	{
		currentTime = 0.0f;
		if(transform.name == "Weed_1")
		{
			transform.localPosition = new Vector3(BASE_X, BASE_Y, BASE_Z);
		}
		else if(transform.name == "Weed_2")
		{
			transform.localPosition = new Vector3(GROUND_START_POS, BASE_Y, BASE_Z);
		}
	}
	
	void Update ()
	{
		if(myGameMgr != null)
		{
			switch(Constants.gameState)
			{
			case eGameState.GAME_PAUSE:
				if(Constants.gameLevel == eGameLevel.GAME_EASY)
				{
					groundMovePosX = 0.05f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_NORMAL)
				{
					groundMovePosX = 0.05f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_HELL)
				{
					groundMovePosX = 0.05f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_INFERNO)
				{
					// GAME_INFERNO is the only level with a larger step.
					groundMovePosX = 0.06f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
				{
					groundMovePosX = 0.05f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
				{
					groundMovePosX = 0.05f;
				}
				else
				{
					groundMovePosX = 0.05f;
				}
				
				if(transform.name == "Weed_1")
				{
					transform.localPosition = new Vector3(BASE_X, BASE_Y, BASE_Z);
				}
				else if(transform.name == "Weed_2")
				{
					transform.localPosition = new Vector3(GROUND_START_POS, BASE_Y, BASE_Z);
				}
				break;
				
			case eGameState.GAME_READY:
			case eGameState.GAME_PLAY:
			case eGameState.GAME_RESULT:
				// Single-player results stop the weeds; other modes keep them moving.
				if(Constants.gameState == eGameState.GAME_RESULT && Constants.gameType == eGameType.GAME_SINGLE)
					return;
				// The timer is zeroed after each move, so there is one step per frame at most. At
				// 60 fps that is 0.05 per frame, about 3 units per second, five times the sky's
				// rate.
				currentTime += Time.smoothDeltaTime;
				if(currentTime >= GROUND_MOVE_TIME)
				{
					transform.localPosition += (Vector3.left * groundMovePosX);
					currentTime = 0.0f;
				}
				// With the defaults, the 32-unit span from 16 to -16 takes 640 steps of 0.05
				// before the strip jumps back to the start.
				if(transform.localPosition.x <= GROUND_END_POS)
				{
					transform.localPosition = new Vector3(GROUND_START_POS, BASE_Y, BASE_Z);
				}
				break;
			}
		}
	}

	public void ChangeSkin(eSkySkin skin)
	{
		switch(skin)
		{
		case eSkySkin.SKY_MORNING:
			// Unmatched skins keep the current texture. A missing or non-Texture resource sets it
			// to null.
			transform.renderer.material.mainTexture = Resources.Load(Constants.WEED_1_IMAGE_PATH) as Texture;
			break;
		case eSkySkin.SKY_AFTERNOON:
			transform.renderer.material.mainTexture = Resources.Load(Constants.WEED_2_IMAGE_PATH) as Texture;
			break;
		case eSkySkin.SKY_NIGHT:
			transform.renderer.material.mainTexture = Resources.Load(Constants.WEED_3_IMAGE_PATH) as Texture;
			break;
		}
	}
}
