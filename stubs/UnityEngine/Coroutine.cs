// Stand-in for the Unity engine: YieldInstruction, WaitForSeconds, Coroutine (run by the frame loop).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        int resumeFrame;
        float resumeTime;
        object waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount < resumeFrame || Time.time < resumeTime) return false;
                Coroutine c = waitFor as Coroutine;
                if (c != null) return c.done;
                WWW w = waitFor as WWW;
                if (w != null) return w.Wait();
                AsyncOperation a = waitFor as AsyncOperation;
                if (a != null) return a.isDone;
                return true;
            }
        }

        // Runs the routine to its next yield and notes what it waits for.
        internal void Advance()
        {
            waitFor = null;
            resumeTime = 0f;
            resumeFrame = 0;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { done = true; return; }
            object y = routine.Current;
            if (y is WaitForSeconds) resumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
            else if (y is IEnumerator) waitFor = Engine.StartCoroutine(owner, (IEnumerator)y, null);
            else if (y is Coroutine || y is WWW || y is AsyncOperation) waitFor = y;
            resumeFrame = Time.frameCount + 1;
        }
    }
}
