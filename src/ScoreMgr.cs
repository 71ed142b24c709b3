using UnityEngine;

/// <summary>
/// Shows a number on its label; isVisibleFalse hides it until the next OnScoreUpdate.
/// </summary>
public class ScoreMgr : MonoBehaviour
{
	public UILabel scoreLabel;

	public void OnScoreUpdate(int score)
	{
		scoreLabel.text = score.ToString();
		scoreLabel.gameObject.SetActive(true);
	}

	public void isVisibleFalse()
	{
		scoreLabel.gameObject.SetActive(false);
	}
}
