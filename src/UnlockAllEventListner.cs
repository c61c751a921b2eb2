using UnityEngine;

/// <summary>
/// Unlock prompt. Its prefab flag picks where "No" goes back to.
/// </summary>
public class UnlockAllEventListner : MonoBehaviour {
	public UILabel lbl;
	public bool isUnlockLevelPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void YesBtnClicked()
	{
	}
	
	/// <summary>
	/// The level-unlock prefab goes back to level selection, and any other prefab goes to the main
	/// menu.
	/// </summary>
	public void NoBtn()
	{
		if (isUnlockLevelPrefab) {
			GameManager.Instance.ChangeState (GameManager.GameState.LEVELSELECTIONMENU);
		} else {
			GameManager.Instance.ChangeState (GameManager.GameState.MAINMENU);
		}
	}
}
