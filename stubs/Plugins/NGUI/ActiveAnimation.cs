// Stand-in for NGUI: ActiveAnimation, plays an object's legacy Animation forward or backward in
// real (unscaled) time, also while the game is paused, and runs onFinished when it has run out.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class ActiveAnimation : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    Animation mAnim;
    float mLastTime;
    bool mNotify;

    /// <summary>
    /// Plays the default clip: Forward from the start at speed 1, Reverse from the end at speed -1.
    /// Earlier onFinished delegates are dropped.
    /// </summary>
    public static ActiveAnimation Play(Animation anim, Direction playDirection)
    {
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
        aa.mAnim = anim;
        aa.onFinished.Clear();
        aa.Play(playDirection);
        return aa;
    }

    void Play(Direction playDirection)
    {
        if (!mAnim.isPlaying) mAnim.Play();
        foreach (AnimationState state in mAnim)
        {
            state.speed = Mathf.Abs(state.speed) * (int)playDirection;
            if (playDirection == Direction.Reverse && state.time == 0f) state.time = state.length;
            else if (playDirection == Direction.Forward && state.time == state.length) state.time = 0f;
        }
        mLastTime = Time.realtimeSinceStartup;
        mNotify = true;
        enabled = true;
    }

    /// <summary>
    /// The engine advances a playing clip in scaled time; this adds the time that scaling leaves
    /// out (all of it while the game is paused), so the clip runs in real time.
    /// </summary>
    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float delta = now - mLastTime;
        mLastTime = now;
        if (delta == 0f || mAnim == null) return;

        bool isPlaying = false;
        foreach (AnimationState state in mAnim)
        {
            if (!mAnim.IsPlaying(state.name)) continue;
            state.time += state.speed * (delta - Time.deltaTime);
            if (state.speed < 0f)
            {
                if (state.time > 0f) isPlaying = true;
                else state.time = 0f;
            }
            else
            {
                if (state.time < state.length) isPlaying = true;
                else state.time = state.length;
            }
        }
        if (isPlaying) return;

        enabled = false;
        if (mNotify)
        {
            mNotify = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
