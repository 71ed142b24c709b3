using UnityEngine;

/// <summary>
/// Sits on the main camera: while isShake is set the camera jitters sideways for shake seconds,
/// then settles back on its own x.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float shake = 0f;
	public bool isShake = false;
	public float shakeAmount = 0.3f;

	private float baseX;

	void Start()
	{
		baseX = transform.localPosition.x;
	}

	void LateUpdate()
	{
		if(isShake)
		{
			Vector3 pos = transform.localPosition;
			if(shake > 0f)
			{
				transform.localPosition = new Vector3(baseX + Random.Range(-shakeAmount, shakeAmount), pos.y, pos.z);
				shake -= Time.deltaTime;
			}
			else
			{
				shake = 0f;
				isShake = false;
				transform.localPosition = new Vector3(baseX, pos.y, pos.z);
			}
		}
	}
}
