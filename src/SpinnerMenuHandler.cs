/*
 * Holds a label and lets callers replace the text it shows through SetText.
 */
using UnityEngine;
using DG.Tweening;

public class SpinnerMenuHandler : MonoBehaviour {
	public UILabel textLbl;
	// Use this for initialization
	void Start () {
	
	}

	public void SetText(string text) {
		textLbl.text = text;
	}

}
