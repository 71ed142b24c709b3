/*
 * Scrolls a sky object leftward in small fixed steps during the ready, play and result states, and
 * snaps it back to GROUND_START_POS once it passes GROUND_END_POS. Objects named Sky_1 and Sky_2
 * start at different x offsets. The pause state resets both to those offsets and picks the step
 * size from the level. Everything is driven by the shared static Constants.gameState and
 * gameLevel, and nothing moves unless the main camera carries a GameManager.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
	
	[SerializeField]
	private float BASE_X;

	[SerializeField]
	private float GROUND_START_POS = 22.5f;
	[SerializeField]
	private float GROUND_END_POS = -22.5f;
	[SerializeField]
	private float GROUND_MOVE_TIME = 0.01f;

	[SerializeField]
	private float BASE_Y = 11f;
	[SerializeField]
	private float BASE_Z = 10f;
	/// <summary>
	/// Step size per move. It changes only in the pause branch, so this default applies until the
	/// first pause.
	/// </summary>
	private float groundMovePosX = 0.01f;
	private float currentTime;
	/// <summary>
	/// Used only to check that it is present, as a gate for Update.
	/// </summary>
	private GameManager myGameMgr;

	void Awake()
	{
		myGameMgr = Camera.main.GetComponent<GameManager>();
	}

	void Start ()
	{
		currentTime = 0.0f;
		if(transform.name == "Sky_1")
		{
			transform.localPosition = new Vector3(BASE_X, BASE_Y, BASE_Z);
		}
		else if(transform.name == "Sky_2")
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
					groundMovePosX = 0.01f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_NORMAL)
				{
					groundMovePosX = 0.01f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_HELL)
				{
					groundMovePosX = 0.01f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_INFERNO)
				{
					// Of all levels, only GAME_INFERNO uses a different step, double the others.
					groundMovePosX = 0.02f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN)
				{
					groundMovePosX = 0.01f;
				}
				else if(Constants.gameLevel == eGameLevel.GAME_UPDOWN_HELL)
				{
					groundMovePosX = 0.01f;
				}
				else
				{
					groundMovePosX = 0.01f;
				}
				
				if(transform.name == "Sky_1")
				{
					transform.localPosition = new Vector3(BASE_X, BASE_Y, BASE_Z);
				}
				else if(transform.name == "Sky_2")
				{
					transform.localPosition = new Vector3(GROUND_START_POS, BASE_Y, BASE_Z);
				}
				break;
				
			case eGameState.GAME_READY:
			case eGameState.GAME_PLAY:
			case eGameState.GAME_RESULT:
				// In a single-player result the sky freezes where it is; other game types keep
				// scrolling on the result screen.
				if(Constants.gameState == eGameState.GAME_RESULT && Constants.gameType == eGameType.GAME_SINGLE)
					return;
				// At most one step per frame, because the timer resets to zero instead of
				// subtracting. At 60 fps the frame time of about 0.0167 is already at least 0.01,
				// so the sky moves 0.01 each frame, about 0.6 units per second.
				currentTime += Time.smoothDeltaTime;
				if(currentTime >= GROUND_MOVE_TIME)
				{
					transform.localPosition += (Vector3.left * groundMovePosX);
					currentTime = 0.0f;
				}
				// With the defaults, the trip from 22.5 to -22.5 is 45 units, or 4500 steps. Any
				// overshoot past the end is dropped on the reset.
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
			// The texture becomes null if the resource is missing or is not a Texture. Skin values
			// not listed leave the texture unchanged.
			transform.renderer.material.mainTexture = Resources.Load(Constants.SKY_1_IMAGE_PATH) as Texture;
			break;
		case eSkySkin.SKY_AFTERNOON:
			transform.renderer.material.mainTexture = Resources.Load(Constants.SKY_2_IMAGE_PATH) as Texture;
			break;
		case eSkySkin.SKY_NIGHT:
			transform.renderer.material.mainTexture = Resources.Load(Constants.SKY_3_IMAGE_PATH) as Texture;
			break;
		}
	}
}
