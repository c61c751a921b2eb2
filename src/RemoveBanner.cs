/*
 * Hides the ad message in Start when ads are switched off; the flag is read only that once.
 */
using UnityEngine;

public class RemoveBanner : MonoBehaviour 
{
	#region PUBLIC VAR
	public GameObject addMessage;
	#endregion PUBLIC VAR
    #region MONO BEHAVIOURS
    void Start()
    {
        if (UserPrefs.isIgnoreAds)
        {

            addMessage.SetActive(false);
        }
    }
    void Update()
    {

    }
    #endregion MONO BEHAVIOURS
}
