/*
 * Closes a popup by returning to the previous game state, then destroying itself.
 */
using System;
using UnityEngine;

public class NewVehicleUnlockedListner : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnClickCross()
	{
		GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
		Destroy(gameObject);
	}
}
