/*
 * Shows a race result in stages on one panel: showOnlyTitle or showTop opens it with the title,
 * showMiddle and showBottom add the players and the buttons, and hideAll closes every part.
 * setTitle picks the win or lose sprite and keeps the outcome for getWin; setupPlayer fills the
 * player labels.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The race result, shown in three steps: the win or lose title (top), the players (middle), the
/// buttons (bottom).
/// </summary>
public class MultiResultMgr : MonoBehaviour
{
	public GameObject top;
	public GameObject middle;
	public GameObject bottom;
	public UISprite title;
	public UILabel[] playerLabels;

	private bool isWin = false;

	public void showOnlyTitle()
	{
		gameObject.SetActive(true);
		top.SetActive(true);
		middle.SetActive(false);
		bottom.SetActive(false);
	}

	public void setTitle(bool win)
	{
		isWin = win;
		title.spriteName = win ? "multi_win" : "multi_lose";
	}

	public bool getWin()
	{
		return isWin;
	}

	public void setupPlayer(List<PlayerGameInfo> players)
	{
		for(int i = 0; i < playerLabels.Length; i++)
		{
			// Labels past the end of the list are cleared, so with one player the second label is
			// empty.
			playerLabels[i].text = i < players.Count ? players[i].name + "  win " + players[i].win : "";
		}
	}

	public void showTop()
	{
		gameObject.SetActive(true);
		top.SetActive(true);
	}

	public void showMiddle()
	{
		middle.SetActive(true);
	}

	public void showBottom()
	{
		bottom.SetActive(true);
	}

	public void hideAll()
	{
		top.SetActive(false);
		middle.SetActive(false);
		bottom.SetActive(false);
		gameObject.SetActive(false);
	}
}
