// Stand-in for the vehicle physics kit's Wheel. Not the kit's code: there is no physics, the
// game only turns it off.
using UnityEngine;

public class Wheel : MonoBehaviour
{
}
