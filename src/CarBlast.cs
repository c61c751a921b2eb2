////////////////////////////////////////////////////////////////////
//////This class blast car parts with BLAST button   ////////
///////////////////////////////////////////////////////////////////

using System;
using System.Collections;
using UnityEngine;

public class CarBlast : MonoBehaviour
{
	public GameObject[] Springs;
	public GameObject[] parts;
	public GameObject explosion;
	public GameObject fire;
	public GameObject flames;
	
	[HideInInspector]
	public bool isDestroyed;

	// Use this for initialization
	public void Start ()
	{
		isDestroyed = false;
	}

	// Set Blast car
	// isEnemy = true when blanst is done by enemy automatically
	public void blastCar (bool isEnemy)
	{
		isDestroyed = true;

		foreach (GameObject spring in Springs)
		{
			spring.SetActive(false);
		}

		// Any exception here skips the remaining steps without error, and steps already done stay
		// done.
		try{
			//Get current component attached to car
			MonoBehaviour[] components = GetComponents<MonoBehaviour> ();
			foreach (MonoBehaviour comp in components)
			{
				//disable current car controller and don't change Destructor(Script name) 
				if (comp.GetType () != GetType ()) {
					comp.enabled = false;
				}
			}

			//car parts after blanst
			GameObject parent = new GameObject ();
			parent.name = "DestroyedParts";
			parent.tag="DestroyedParts";
			//detach all car parts and destroy car
			for (int i = 0; i<parts.Length; i++) {
				//disable and detach wheels first
				if (i<4){
					parts[i].GetComponentInChildren<Wheel> ().enabled = false;
					parts[i].transform.parent = null;
				}

				//parent all parts to DestroyedParts
				parts[i].transform.parent = parent.transform;
				//attach destroyed parts rigidbody and collider
				parts[i].AddComponent<Rigidbody> ();
				parts[i].AddComponent<BoxCollider> ();

				//last part is destroyed right away
				if (i+1 == parts.Length) {
					// The last part is destroyed at the end of this frame, before the 9 second
					// delay below applies.
					Destroy (parts[i]);
				}
			}

			//Add mass to car body
			GetComponent<Rigidbody>().mass += 4000f;
			if (UserPrefs.isSound)
			{
				SoundManager.Instance.gamePlayEffectsSource.mute = false;
				SoundManager.Instance.ExplosionSound();
			}
				fire.SetActive(true);

			//destroy car parts after 9 seconds
			for(int i = 0; i<parts.Length; i++){
				Destroy(parts[i], 9f);
			} 
			flames.SetActive(true);
			//Set tag for enemy to DestoryedEnemy, enemy search for car only if it posses Car tag.
			if (isEnemy){
				StartCoroutine (SetTag());
			}
		} catch (Exception){
		}
	}

	//set tag after 1.5 second, 
	private IEnumerator SetTag (){
		yield return new WaitForSeconds (1.5f);
		// Colliders on inactive children are not returned, so they keep their tag.
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach (Collider c in colliders)
		{
			c.gameObject.tag = "DestroyedEnemy";
		}
		gameObject.tag ="DestroyedEnemy";
	}
}
