using UnityEngine;

//Purpose: This class destroys current object after delay
public class AutoDestruct : MonoBehaviour
{
	private float creationTime;

	public float lifeTime = 1f;
	public bool isFakeLoading = false;
	private void Start()
	{
		this.creationTime = Time.time;
	}
	
	private void Update()
	{
		// Time is counted from Start. Because the check is strictly greater, a lifeTime of 0 still
		// lasts until a later frame.
		if (Time.time > creationTime + this.lifeTime)
		{
			//if user disbaled sounds in main manu, when displaying tutorial screen start sounds 
			if(isFakeLoading && UserPrefs.isAudioDisabled) {
				UserPrefs.isSound = true;
				UserPrefs.isAudioDisabled = false;
			}
			Destroy(gameObject);
		}
	}
}
