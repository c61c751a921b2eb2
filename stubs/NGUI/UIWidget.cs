// Stand-in for NGUI's UIWidget (base of the on-screen widgets). Not NGUI code: it only holds
// the widget colour, the one member the game's scripts use.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
