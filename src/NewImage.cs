using UnityEngine;

/// <summary>
/// The new-best badge beside the best score.
/// </summary>
public class NewImage : MonoBehaviour
{
	public GameObject newImage;

	public void SetVisible(bool visible)
	{
		newImage.SetActive(visible);
	}
}
