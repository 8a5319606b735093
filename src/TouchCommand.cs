/*
 * Turns NGUI press, drag-start and click events on this object into TouchState commands sent to
 * inputCommondFun. OnPress records the start point, and OnDragStart sorts the movement since then
 * into one of four directions. Commands are sent only while isEnableControl is true and a handler
 * is set.
 */
using UnityEngine;

public class TouchCommand : MonoBehaviour {

    public delegate void InputCommondFun(TouchState TouchState);
    public InputCommondFun inputCommondFun;

    Vector2 currentPos = Vector2.zero;
    Vector2 prevPos = Vector2.zero;

    public bool isEnableControl = true;// enable this device

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Must run before OnDragStart, which measures the drag from this point.
    /// </summary>
    void OnPress()
    {
        prevPos = UICamera.lastTouchPosition;
    }

    void OnDragStart()
    {
        currentPos = UICamera.lastTouchPosition;
        Vector2 newDragDir = currentPos - prevPos;

        float xDir = Mathf.Abs(newDragDir.x);
        float yDir = Mathf.Abs(newDragDir.y);

        // The larger axis wins and ties go horizontal. A drag of (30, -10) reports RIGHT, (5, -40)
        // reports DOWN, and (0, 0) reports nothing.
        if (xDir >= yDir)//horizontal drag
        {
            if (newDragDir.x > 0)//RIGHT
            {
                if (isEnableControl && inputCommondFun != null)
                {
                    inputCommondFun(TouchState.RIGHT);
                }
            }
            else if (newDragDir.x < 0)//LEFT
            {
                if (isEnableControl && inputCommondFun != null)
                {
                    inputCommondFun(TouchState.LEFT);
                }
            }
        }
        else
        {
            if (newDragDir.y > 0)//UP
            {
                if (isEnableControl && inputCommondFun != null)
                {
                    inputCommondFun(TouchState.UP);
                }
            }
            else if (newDragDir.y < 0)//DOWN
            {
                if (isEnableControl && inputCommondFun != null)
                {
                    inputCommondFun(TouchState.DOWN);
                }
            }
        }
    }

    void OnClick()
    {
        if (isEnableControl && inputCommondFun != null)
        {
            inputCommondFun(TouchState.TAP);
        }
    }
}
