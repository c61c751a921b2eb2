/*
 * Handles the rate prompt shown at level end. Picking a star fills that many star sprites and,
 * half a second later, opens the store page. The never and review choices, and the store path,
 * mark the prompt as answered in UserPrefs. Every path except review ends in the LEVELCOMPLETE
 * state.
 */
using UnityEngine;

public class RateUsLocalize : MonoBehaviour {

	public UIButton[] stars;

	// Use this for initialization
	void Start () {
		SubMenusManager.Instance.EnableBackground ();
	}

	public void NeverClicked(){
		// Marks the prompt answered without opening the store; skip and later leave the flag
		// unset.
		UserPrefs.isRatesUS = true;
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}

	public void SkipClicked(){
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}

	public void ReviewClicked(){
		UserPrefs.isRatesUS = true;
		RateUs ();
	}

	public void LaterClicked(){
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}
	
	// Update is called once per frame
	void Update () {

	}

	private void emptyStars() {
		for (int i = 0; i < stars.Length; i++) {
			stars[i].GetComponentInChildren<UISprite>().spriteName="star1-empty-rate";
		}
	}

	/// <summary>
	/// num must not exceed stars.Length; onClickStar5 needs at least five buttons.
	/// </summary>
	private  void fillStars(int num) {
		for(int i=0;i<num;i++) {
			stars[i].GetComponentInChildren<UISprite>().spriteName="star1-fill-rate";
		}
		// RateUs is invoked by name, so renaming it stops this delayed call from finding it.
		Invoke ("RateUs",0.5f);
	}

	public void onClickStar1() {
		fillStars (1);
	}

	public void onClickStar2() {
		fillStars (2);
	}

	public void onClickStar3() {
		fillStars (3);
	}

	public void onClickStar4() {
		fillStars (4);
	}

	public void onClickStar5() {
		fillStars (5);
	}
	private void RateUs(){
		// Amazon builds open the Amazon store link, the rest open the market link.
		if (UserPrefs.isAmazonBuild) {
			Application.OpenURL("amzn://apps/android?p=com.brilaro.monster.truck.derby");
		} else {
			Application.OpenURL("market://details?id=com.brilaro.monster.truck.derby");
		}
		UserPrefs.isRatesUS = true;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}
}
