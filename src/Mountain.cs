using UnityEngine;

/// <summary>
/// The far mountain strip: scrolls left slower than the weed and faster than the sky, wraps from
/// GROUND_END_POS to GROUND_START_POS, goes back to its place on the ready screen, and takes the
/// sky's skin.
/// </summary>
public class Mountain : MonoBehaviour
{
	[SerializeField]
	private float GROUND_START_POS = 20.0f;
	[SerializeField]
	private float GROUND_END_POS = -20.0f;
	[SerializeField]
	private float GROUND_MOVE_TIME = 0.01f;

	private Vector3 basePosition;
	private float groundMovePosX = 0.03f;
	private float currentTime;

	void Start()
	{
		basePosition = transform.localPosition;
		currentTime = 0.0f;
	}

	void Update()
	{
		switch(Constants.gameState)
		{
		case eGameState.GAME_PAUSE:
			groundMovePosX = Constants.gameLevel == eGameLevel.GAME_INFERNO ? 0.04f : 0.03f;
			transform.localPosition = basePosition;
			break;

		case eGameState.GAME_READY:
		case eGameState.GAME_PLAY:
		case eGameState.GAME_RESULT:
			if(Constants.gameState == eGameState.GAME_RESULT && Constants.gameType == eGameType.GAME_SINGLE)
				return;
			currentTime += Time.smoothDeltaTime;
			if(currentTime >= GROUND_MOVE_TIME)
			{
				transform.localPosition += (Vector3.left * groundMovePosX);
				currentTime = 0.0f;
			}
			if(transform.localPosition.x <= GROUND_END_POS)
			{
				transform.localPosition = new Vector3(GROUND_START_POS, basePosition.y, basePosition.z);
			}
			break;
		}
	}

	public void ChangeSkin(eSkySkin skin)
	{
		switch(skin)
		{
		case eSkySkin.SKY_MORNING:
			transform.renderer.material.mainTexture = Resources.Load(Constants.MOUNTAIN_1_IMAGE_PATH) as Texture;
			break;
		case eSkySkin.SKY_AFTERNOON:
			transform.renderer.material.mainTexture = Resources.Load(Constants.MOUNTAIN_2_IMAGE_PATH) as Texture;
			break;
		case eSkySkin.SKY_NIGHT:
			transform.renderer.material.mainTexture = Resources.Load(Constants.MOUNTAIN_3_IMAGE_PATH) as Texture;
			break;
		}
	}
}
