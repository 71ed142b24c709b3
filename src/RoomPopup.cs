using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The race room: a line for each player (name, wins, coins) and this player's bird.
/// </summary>
public class RoomPopup : MonoBehaviour
{
	public UILabel[] playerLabels;
	public UIBird uiBird;

	public void setupPlayer(List<PlayerGameInfo> players)
	{
		for(int i = 0; i < playerLabels.Length; i++)
		{
			if(i < players.Count)
			{
				playerLabels[i].text = players[i].name + "  win " + players[i].win + "  coin " + players[i].coin;
			}
			else
			{
				playerLabels[i].text = "";
			}
		}
	}

	public void showAll()
	{
		gameObject.SetActive(true);
		uiBird.ChangeSkin(Constants.multiBirdSkin);
	}

	public void hideAll()
	{
		gameObject.SetActive(false);
	}
}
