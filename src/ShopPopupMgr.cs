using UnityEngine;

/// <summary>
/// The coin shop. Each product button is named after its product id (coin_1000 ... coin_200000) and
/// sends OnClick_Shop_Buy; the store's answer goes to GameManager.PurchaseCoin.
/// </summary>
public class ShopPopupMgr : MonoBehaviour
{
	public void ShowAll()
	{
		gameObject.SetActive(true);
	}

	public void HideAll()
	{
		gameObject.SetActive(false);
	}

	public void OnClick_Shop_Buy(GameObject product)
	{
		GameManager gameMgr = Camera.main.GetComponent<GameManager>();
		InAppBilling.Purchase(product.name, gameMgr.PurchaseCoin);
	}
}
