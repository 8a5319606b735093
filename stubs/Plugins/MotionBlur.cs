// Stand-in for the MotionBlur image effect of the camera: switched on and off, draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
