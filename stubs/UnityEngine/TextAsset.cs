// Stand-in for the Unity engine: TextAsset (a text file under Resources) and IPrefabConfigurable (engine-internal).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];

        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    // Engine components that take prefab keys which are no field or property of theirs (Animator, Animation).
    internal interface IPrefabConfigurable
    {
        bool Configure(string key, string value);
    }
}
