// Stand-in for the Unity engine: Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, ParticleSystem.
// They keep their state and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        [System.NonSerialized] bool m_Instanced; // a copy makes its own instances

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; m_Instanced = false; }
        }

        /// <summary>The renderer's own copies of its materials, made on first use (a default material if it has none).</summary>
        public Material material
        {
            get { return materials[0]; }
            set { m_Materials = new[] { value }; m_Instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    if (m_Materials.Length == 0) m_Materials = new[] { new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };
                    for (int i = 0; i < m_Materials.Length; i++)
                    {
                        if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                    }
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        float m_StartWidth = 1f, m_EndWidth = 1f;
        public bool useWorldSpace { get; set; } = true;

        public void SetWidth(float start, float end) { m_StartWidth = start; m_EndWidth = end; }
        public void SetVertexCount(int count) { System.Array.Resize(ref m_Positions, count); }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop do nothing here, unlike Unity's, which start and stop the system's
        /// emission and simulation.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }
}
