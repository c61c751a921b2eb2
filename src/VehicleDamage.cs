using UnityEngine;

/// <summary>
/// On the player's truck: the spawner that made it, set by GamePlaySpawner.
/// </summary>
public class VehicleDamage : MonoBehaviour
{
	[HideInInspector]
	public GamePlaySpawner spawner;
}
