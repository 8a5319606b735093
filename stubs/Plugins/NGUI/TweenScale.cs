// Stand-in for NGUI: TweenScale, the scale tween of its object: the game only looks it up; scales nothing.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
}
