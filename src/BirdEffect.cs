/*
 * Shows one effect object at a time from an inspector-assigned list. InitEffect hides every entry,
 * then picks the entry whose slot matches the enum value and keeps it hidden. PlayEffect later
 * switches on that picked entry, so InitEffect has to run first.
 */
using UnityEngine;

public class BirdEffect : MonoBehaviour 
{
	public GameObject[] effectList;
	private GameObject selectEffect;
	
	public enum Effects
	{
		Effects_Smoke,
		Effects_Water,
		Effects_Quaver,
		Effects_Star,
		Effects_Laurel,
	}

	public void InitEffect(Effects type)
	{
		StopEffect();
		// Enum order maps straight to array slots. For example, Effects_Star is 3, so the list
		// needs at least four entries; if it is shorter, selectEffect keeps its previous value.
		int index = (int)type;
		switch(type)
		{
		case Effects.Effects_Smoke:
			if(effectList.Length > index)
			{
				selectEffect = effectList[index];
				selectEffect.SetActive(false);
			}
			break;
		case Effects.Effects_Water:
			if(effectList.Length > index)
			{
				selectEffect = effectList[index];
				selectEffect.SetActive(false);
			}
			break;
		case Effects.Effects_Quaver:
			if(effectList.Length > index)
			{
				selectEffect = effectList[index];
				selectEffect.SetActive(false);
			}
			break;
		case Effects.Effects_Star:
			if(effectList.Length > index)
			{
				selectEffect = effectList[index];
				selectEffect.SetActive(false);
			}
			break;
		case Effects.Effects_Laurel:
			if(effectList.Length > index)
			{
				selectEffect = effectList[index];
				selectEffect.SetActive(false);
			}
			break;
		}
	}
	
	public void PlayEffect()
	{
		selectEffect.SetActive(true);
	}
	
	public void StopEffect()
	{
		for(int i = 0; i < effectList.Length; ++i)
		{
			effectList[i].SetActive(false);
		}
	}
}
