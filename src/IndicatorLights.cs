/*
 * Blinks indicatorLight on and off, one second each way, while this component is enabled; OnEnable
 * starts the loop and OnDisable stops it.
 */
using System.Collections;
using UnityEngine;

public class IndicatorLights : MonoBehaviour
{
	public GameObject indicatorLight;
	private bool isEnabled;
	private Coroutine lightRoutine;

	private void OnEnable()
	{
		this.isEnabled = true;
		lightRoutine = StartCoroutine(AnimateLight());
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
		this.isEnabled = false;
		// Stopping mid-loop leaves the light in whichever state it was last set to.
		if (lightRoutine != null)
		{
			StopCoroutine(lightRoutine);
			lightRoutine = null;
		}
	}

	//AnimateLight(flicker) every second
	private IEnumerator AnimateLight()
	{
		while (isEnabled)
		{
			yield return new WaitForSeconds(1.0f);
			indicatorLight.SetActive(true);
			yield return new WaitForSeconds(1.0f);
			indicatorLight.SetActive(false);
		}
	}
}
