// Stand-in for the Unity engine: AsyncOperation (a level loading over a few frames).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float m_progress;
        internal bool m_isDone;

        public bool isDone { get { return m_isDone; } }
        public float progress { get { return m_progress; } }
    }
}
