// Stand-in for NGUI's UIPanel (a group of widgets drawn together). Not NGUI code: the game
// only holds a reference to one.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
