// Stand-in for NGUI's NGUITools helpers. Not NGUI code: only SetActive, which turns a
// GameObject on or off.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}
}
