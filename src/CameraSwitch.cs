using System.Collections;
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
	public GameObject[] cameraPoints;
	public SWS.splineMove Truck01, Truck02, Truck03;
	private int currentPoint;

	private void Start()
	{
		// currentPoint starts at 0, so the first point is shown at start. cameraPoints must not be
		// empty.
		cameraPoints[currentPoint].SetActive(true);
		StartCoroutine(changecamera());
	}
	
	private void Update()
	{
	}
	
	private void LateUpdate()
	{
	}

	/// <summary>
	/// Every second this hides the current point and shows the next one, wrapping to index 0 after
	/// the last.
	/// </summary>
	private IEnumerator changecamera()
	{	
		yield return new WaitForSeconds(1f);
		while(true)
		{
			cameraPoints[currentPoint].SetActive(false);
			currentPoint++;
			if (currentPoint > cameraPoints.Length - 1)
			{
				currentPoint = 0;
			}
			cameraPoints[currentPoint].SetActive(true);
			yield return new WaitForSeconds(1f); 
		}
	}

	//set from inspector to reset truck moving
	public void reset_1(){
		Truck01.startPoint = 1;
	}

	public void reset_2(){
		Truck02.startPoint = 1;
	}

	public void reset_3(){
		Truck03.startPoint = 1;
	}

}
