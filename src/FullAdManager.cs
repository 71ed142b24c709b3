/*
 * Leaves for GameScene on load when a 0–99 roll exceeds 30, otherwise after five seconds or on
 * either button, the ad button first opening a URL.
 */
using UnityEngine;

public class FullAdManager : MonoBehaviour 
{
	public float delayTime;
	
	void Awake()
	{
		int rand = Random.Range (0, 100);

		if (rand > 30) {
			OnClickClose ();
		}
	}
	
	void Update () 
	{
		delayTime += Time.smoothDeltaTime;
		
		if(delayTime >= 5.0f)
		{
			OnClickClose();
			
			delayTime = 0.0f;
		}
	}
	
	public void OnClickAd()
	{
		Application.OpenURL("market://details?id=com.zalmevel.bird3d");
		OnClickClose();
	}
	
	public void OnClickClose()
	{
		Application.LoadLevel("GameScene");
	}
}
