/*
 * Shows a purchase result message set through SetText; audio stops while it is open and resumes
 * when the cross closes it.
 */
using UnityEngine;

public class IAPResultHandler : MonoBehaviour
{
	#region
	public UILabel msg;
	#endregion
	#region Mono Behaviour
	// Use this for initialization
	void Start () 
	{
		SoundManager.Instance.StopAudio();
	}
	#endregion
	#region public methods
	public void SetText(string text)
	{
		msg.text = text;
	}
	#endregion

	#region Listeners
	public void OnClickCross()
	{
		SoundManager.Instance.PlayAudio ();
        Destroy(this.gameObject);
	}
	#endregion
}
