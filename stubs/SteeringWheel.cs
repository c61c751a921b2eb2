// Stand-in for the on-screen touch steering wheel control. Not the asset's code: the wheel's
// angle is turned by the host (or a test) instead of by touches, and GetInput gives it as a
// steering value from -1 to 1.
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	public float angle;
	public float maximumSteeringAngle = 200f;

	public float GetInput()
	{
		return Mathf.Clamp(angle / maximumSteeringAngle, -1f, 1f);
	}
}
