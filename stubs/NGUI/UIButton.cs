// Stand-in for NGUI's UIButton. Not NGUI code: it only keeps the sprite shown when the button
// is in its normal state. Taps reach the game's handlers through the host, not through here.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}
