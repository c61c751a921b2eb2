/*
 * Runs the store screen. It fills the package price and coin labels, sends each package button to
 * GameManager.PurchasePackage with a fixed product id, and keeps the coin total label current on
 * every frame. It hides the tagged animations object while the store is open and shows it again
 * from OnDestroy. RefreshStatus, which runs on enable and at start, hides the restore button and
 * the shield package once restore is done or the package is bought.
 */
using UnityEngine;
using System;

[Serializable]
public class CoinsDetail
{
	public UILabel PackageCoinslbl;
	public UILabel packageAmountlbl;
}
public class StoreMenuEventListner : MonoBehaviour 
{
	#region PUBLIC VAR
	public CoinsDetail[]  arrayOfCoins;
	public GameObject animation;
	public UILabel coinslbl;
    public GameObject restoreBtn;
	public GameObject ShieldPackage;
	#endregion PUBLIC VAR

	#region MONO BEHAVIOUR
	void Start () 
	{		
		if (animation == null) {
			
			animation=GameObject.FindGameObjectWithTag("animations");
		}
		
		if(animation!=null)
		{
			animation.SetActive (false);
		}

		RefreshStatus();

		coinslbl.text =  UserPrefs.totalCoins.ToString();


		// Entry 5 gets only a price, and its coin label keeps its scene text; entries 0 to 4 get
		// both a price and a coin amount, all as fixed strings.
		arrayOfCoins[5].packageAmountlbl.GetComponent<UILabel>().text = "$0.99";
		arrayOfCoins[4].packageAmountlbl.GetComponent<UILabel>().text ="$19.99";
		arrayOfCoins[4].PackageCoinslbl.GetComponent<UILabel>().text = "100,000"; 
		arrayOfCoins[3].packageAmountlbl.GetComponent<UILabel>().text ="$9.99";
		arrayOfCoins[3].PackageCoinslbl.GetComponent<UILabel>().text = "40,000";
		arrayOfCoins[2].packageAmountlbl.GetComponent<UILabel>().text ="$4.99";
		arrayOfCoins[2].PackageCoinslbl.GetComponent<UILabel>().text = "15,000";
		arrayOfCoins[1].packageAmountlbl.GetComponent<UILabel>().text ="$1.99";
		arrayOfCoins[1].PackageCoinslbl.GetComponent<UILabel>().text = "5,000";
		arrayOfCoins[0].packageAmountlbl.GetComponent<UILabel>().text ="$0.99";
		arrayOfCoins[0].PackageCoinslbl.GetComponent<UILabel>().text = "2,000";
	}

	void OnEnable()
	{
		RefreshStatus();
	}
	
	/// <summary>
	/// Shows the restore button and the shield package only while they are still needed
	/// </summary>
	public void RefreshStatus()
	{
        restoreBtn.SetActive(!UserPrefs.isRestoreDone);
		ShieldPackage.SetActive(!UserPrefs.isShieldPackageBought);
		
	}

	void OnDestroy()
	{
		// Looks the object up again by tag if the reference is missing, so the animations reappear
		// when the store closes.
		if(animation==null)
		{
			animation=GameObject.FindGameObjectWithTag("animations");			
		}	

		
		if(animation!=null)
		{
			animation.SetActive (true);
		}
	}	

    public void onClickRestore()
    {
        GameManager.Instance.Restore();
    }
	
	/// <summary>
	/// Hides the store menu and show basemodelmenu
	/// </summary>
	public void BackBtn()
	{
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
	}
	
	public void coinsPackage1Pressed()
	{
		// Each package button passes a fixed product id, and GameManager handles the purchase and
		// its result.
		GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.2000coins");
	}
	
	public void coinsPackage2Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.5000coins");
	}

	public void coinsPackage3Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.15000coins");
	}

	public void bcoinsPackage4Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.40000coins");
	}
	
	public void coinsPackage5Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.100000coins");
	}
	
	public void coinsPackage6Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.sheildsmissiles");
	}
	
	void Update()
	{
		coinslbl.text =  UserPrefs.totalCoins.ToString();
		
	}

	public void updateCoions(){

		coinslbl.text =  UserPrefs.totalCoins.ToString();
	}
	#endregion MONO BEHAVIOUR

}
