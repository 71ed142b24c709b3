using UnityEngine;
using System.Text;
using GooglePlayGames;

/// <summary>
/// Keeps the user info (Constants.getUserInfo) in the signed-in player's saved game; a load merges it
/// into this device's data with Constants.setUserInfo and saves the result.
/// </summary>
public class CloudSave
{
	public enum DataType
	{
		DataType_UserInfo = 0,
	}

	private static CloudSave instance;

	public static CloudSave Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new CloudSave();
			}
			return instance;
		}
	}

	public void SaveState(DataType type, string data)
	{
		PlayGamesPlatform.Instance.UpdateState((int)type, Encoding.UTF8.GetBytes(data));
	}

	public void LoadState(DataType type)
	{
		PlayGamesPlatform.Instance.LoadState((int)type, OnStateLoaded);
	}

	private void OnStateLoaded(bool success, byte[] data)
	{
		if(success)
		{
			Constants.setUserInfo(Encoding.UTF8.GetString(data));
			Constants.SaveLocalData();
		}
	}
}
