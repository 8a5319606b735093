// Stand-in for the Unity engine: MonoBehaviour (messages by reflection, Invoke, coroutines).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_live, m_started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.s_invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Engine.CallForRoutine(this, methodName, value);
            return routine != null ? Engine.StartCoroutine(this, routine, methodName) : null;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.s_coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
        }
    }
}
