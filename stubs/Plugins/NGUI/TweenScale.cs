// Stand-in for NGUI: TweenScale, moves its object's local scale from "from" to "to" over
// "duration" seconds, once or back and forth (real scale; draws nothing).
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1f;
    public Style style = Style.Once;
    float mFactor;

    void Update()
    {
        mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (style == Style.Once && mFactor >= 1f)
        {
            mFactor = 1f;
            enabled = false;
        }
        float t = mFactor;
        if (style == Style.Loop) t = mFactor % 1f;
        else if (style == Style.PingPong)
        {
            t = mFactor % 2f;
            if (t > 1f) t = 2f - t;
        }
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}
