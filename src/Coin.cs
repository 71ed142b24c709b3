/*
 * Hides its own object when a collider tagged Bird enters its trigger.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
	#region ontrigger	
		
	void OnTriggerEnter(Collider other) 
	{
		if (other.transform.tag == "Bird") {
			gameObject.SetActive(false);
		}
	}
	#endregion
}
