// Stand-in for NGUI's UIPlaySound (click sound on a button). Not NGUI code: the game only
// enables and disables it.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
}
