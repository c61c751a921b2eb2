/*
 * Offers one episode unlock for 10000 coins. Buying deducts the coins, sets episodeUnlockArray[1],
 * saves, returns to the previous state and refreshes the carousel's episode locks; with too few
 * coins it stores the shortfall and opens the out-of-coins state. The cross button returns without
 * buying.
 */
using UnityEngine;

public class GeneralPopup : MonoBehaviour 
{
	public UILabel coins;

	// Use this for initialization
	void Start () 
	{
		if(coins)
			coins.text =  10000.ToString();

        DebugNew.LogError(GameManager.Instance.GetCurrentGameState());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnClickCross()
	{
		SoundManager.Instance.PlayAudio ();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
        Destroy(this.gameObject);
    }
	
	public void OnClickBuy()
	{
		if(UserPrefs.totalCoins>=10000)
		{
			UserPrefs.episodeUnlockArray[1] = true;
			UserPrefs.totalCoins-=10000;
			UserPrefs.Save();
			Resources.UnloadUnusedAssets();
            
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());

			FindObjectOfType<CarouselEventListenerNew>().CheckUnlockEpisodes();
            Destroy(this.gameObject);
        }
		else
		{
            // The current state is first set back to the one before this popup, and only then is
            // the out-of-coins state requested.
            GameManager.Instance.SetCurrentGameState(GameManager.Instance.GetPreviousGameState());
			// The shortfall shown on the out-of-coins screen; for example, 7500 coins gives 10000
			// - 7500 = 2500.
			UserPrefs.CoinsReq = 10000 - UserPrefs.totalCoins;
			GameManager.Instance.ChangeState (GameManager.GameState.OUTOFCOINS);
		}
	}
}
