// Stand-in for the vehicle physics kit's VehicleParent (the root of a drivable vehicle). Not the
// kit's code: there is no physics, it only keeps the inputs the game sets.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
	public float accelInput;
	public float brakeInput;
	public float ebrakeInput;
	public float steerInput;
	public bool boostButton;
	public Motor engine;

	public void SetAccel(float f)
	{
		accelInput = f;
	}

	public void SetBrake(float f)
	{
		brakeInput = f;
	}

	public void SetEbrake(float f)
	{
		ebrakeInput = f;
	}

	public void SetSteer(float f)
	{
		steerInput = f;
	}

	public void SetBoost(bool b)
	{
		boostButton = b;
	}
}
