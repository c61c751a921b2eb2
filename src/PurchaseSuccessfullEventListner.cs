using UnityEngine;

/// <summary>
/// Purchase success notice. Closing it destroys the popup.
/// </summary>
public class PurchaseSuccessfullEventListner : MonoBehaviour {
	public UILabel lbl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickCross()
	{
		Destroy (gameObject);
	}
}
