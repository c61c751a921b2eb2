// Stand-in for the vehicle physics kit's engine (Motor). Not the kit's code: it only keeps the
// engine's health, from 0 (wrecked) to 1 (whole).
using UnityEngine;

public class Motor : MonoBehaviour
{
	public float HealthLeft = 1f;
}
