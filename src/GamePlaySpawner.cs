using System.Collections;
using UnityEngine;

/// <summary>
/// Root of each level scene: spawns the player's truck and the HUD, runs the level clock and
/// hands out the shields and rockets of the level.
/// </summary>
public class GamePlaySpawner : MonoBehaviour
{
	public Transform spawnPoint;
	public GameObject mapCamera;
	// Seconds left in the level; the clock runs only during GAMEPLAY.
	public float levelTime = 180f;
	public int noOfShieldsUsed;

	int noOfRocketsUsed;
	GameObject truck;

	void Start()
	{
		truck = Instantiate(Resources.Load("Vehicles/Truck"), spawnPoint.position, spawnPoint.rotation) as GameObject;
		truck.GetComponent<VehicleDamage>().spawner = this;
		HUDMenuEventListner hud = (Instantiate(Resources.Load("MenusNew/HUD")) as GameObject).GetComponent<HUDMenuEventListner>();
		hud.spawner = this;
		hud.SetTarget(truck);
		UserPrefs.respawnPosition = spawnPoint.position;
		UserPrefs.respawnRotation = spawnPoint.rotation;
	}

	/// <summary>
	/// Tells the truck once, when the clock runs out.
	/// </summary>
	void Update()
	{
		if (levelTime <= 0f || GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		levelTime -= Time.deltaTime;
		if (levelTime <= 0f)
		{
			truck.GetComponent<WheelControllerGenericNew>().levelOutofTime(0f);
		}
	}

	/// <summary>
	/// Gives the clock more time and sets the truck going again after it ran out.
	/// </summary>
	public void AddTime(float time)
	{
		levelTime += time;
		WheelControllerGenericNew.isLevelFinished = false;
		truck.GetComponent<WheelControllerGenericNew>().addPhysics();
	}

	public void ToggleMapCamera(bool status)
	{
		mapCamera.SetActive(status);
	}

	/// <summary>
	/// Turns the truck's shield on for TimeForShield seconds. Returns the shields used so far this
	/// level, or 0 when none is left.
	/// </summary>
	public int EnableShieldForPlayerVehicle()
	{
		if (noOfShieldsUsed >= UserPrefs.NoOfShieldsPerLevel)
		{
			return 0;
		}
		noOfShieldsUsed++;
		StartCoroutine(ShowShield(truck.transform.FindChild("shield").gameObject));
		return noOfShieldsUsed;
	}

	IEnumerator ShowShield(GameObject shield)
	{
		shield.SetActive(true);
		yield return new WaitForSeconds(UserPrefs.TimeForShield);
		shield.SetActive(false);
	}

	/// <summary>
	/// Fires a rocket from the truck. Returns the rockets used so far this level, or 0 when none is
	/// left.
	/// </summary>
	public int FireRocketFromPlayerVehicle()
	{
		if (noOfRocketsUsed >= UserPrefs.NoOfMissilesPerLevel)
		{
			return 0;
		}
		noOfRocketsUsed++;
		Instantiate(Resources.Load("Weapons/Rocket"), truck.transform.position, truck.transform.rotation);
		return noOfRocketsUsed;
	}

	public void RevivePlayer()
	{
		truck.GetComponent<WheelControllerGenericNew>().ReviveEffect();
	}

	public void LevelFail()
	{
		truck.GetComponent<WheelControllerGenericNew>().levelFailed(0f);
	}
}
