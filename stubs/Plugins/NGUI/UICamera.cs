// Stand-in for NGUI: UICamera, the event camera; holds where the last touch was (set by the input side).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Vector2 lastTouchPosition = Vector2.zero;
}
