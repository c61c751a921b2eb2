// Stand-in for NGUI's UIScrollView (a draggable panel). Not NGUI code: the game only holds a
// reference to one.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
