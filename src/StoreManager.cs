using UnityEngine;

/// <summary>
/// Asks the billing plugin and hands each answer to GameManager.PurchaseProductResult, which
/// removes the spinner shown meanwhile.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager>
{
	public void PurchasePackage(string package)
	{
		GameObject spinner = Instantiate(Resources.Load("MenusNew/SubMenusNew/Spinner")) as GameObject;
		InAppBilling.Purchase(package, (success, purchaseData, signature) =>
		{
			// A paid answer without its data or signature cannot be verified.
			bool isFakePurchase = success && (string.IsNullOrEmpty(purchaseData) || string.IsNullOrEmpty(signature));
			GameManager.Instance.PurchaseProductResult(package, success, isFakePurchase, false, purchaseData, signature, spinner);
		});
	}

	public void RestoreCompletedTransactions()
	{
		GameObject spinner = Instantiate(Resources.Load("MenusNew/SubMenusNew/Spinner")) as GameObject;
		InAppBilling.RestoreTransactions(ownedProducts =>
		{
			if (ownedProducts.Length == 0)
			{
				UserPrefs.isEmptyTransaction = true;
				GameManager.Instance.PurchaseProductResult(string.Empty, true, false, true, null, null, spinner);
			}
			foreach (string product in ownedProducts)
			{
				GameManager.Instance.PurchaseProductResult(product, true, false, true, null, null, spinner);
			}
		});
	}
}
