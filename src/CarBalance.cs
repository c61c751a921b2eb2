////////////////////////////////////////////////////////////////////
//////This class stabilizes car from rotation and fliping   ////////
///////////////////////////////////////////////////////////////////

using UnityEngine;

public class CarBalance : MonoBehaviour
{
	private bool doLerp;
	private Quaternion toRotation;

	private void Start()
	{
	}
	
	private void Update()
	{
		// Z tilt from 60 to 320 degrees, e.g. 90 on its side, starts righting; within 40 degrees
		// of level, e.g. 30 or 330, it stops.
		if (transform.rotation.eulerAngles.z >= 360 - 300 && transform.rotation.eulerAngles.z <= 360 - 40)
		{
			this.doLerp = true;
			// Target keeps the rotation's x and y quaternion parts and clears z.
			this.toRotation = new Quaternion(this.transform.rotation.x, this.transform.rotation.y, 0.0f, 1f);
		}
		else
		{
			this.doLerp = false;
		}
		// Near upside down, z from 150 to 210, the car rises 0.1 units each frame.
		if (transform.rotation.eulerAngles.z >= 180 - 30 && transform.rotation.eulerAngles.z <= 360 - 150)
		{
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.1f, this.transform.position.z);
		}
		if (this.doLerp)
		{
			// Frame time is the step fraction, so each frame moves part way toward the target.
			this.transform.rotation = Quaternion.Lerp(this.transform.rotation, this.toRotation, Time.deltaTime);
		}
	}
}
