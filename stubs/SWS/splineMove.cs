// Stand-in for the Simple Waypoint System's splineMove (moves an object along a path). Not the
// asset's code: the game only sets the waypoint it starts from.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public int startPoint;
	}
}
