// Stand-in for the MotionBlur camera image effect. Not the effect's code: nothing is drawn, the
// game only turns it on and off.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
