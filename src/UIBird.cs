using UnityEngine;

/// <summary>
/// The bird icon of the room popup.
/// </summary>
public class UIBird : MonoBehaviour
{
	public UISprite birdSprite;

	public void ChangeSkin(int skin)
	{
		birdSprite.spriteName = Constants.getBirdSpriteName(skin);
	}
}
