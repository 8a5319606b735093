// Stand-in for the Unity engine: Material, Shader, Texture, Texture2D. They keep their properties and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Shader.Find gives null for a shader name it cannot find; this stub never does.
    /// </summary>
    public class Shader : Object
    {
        /// <summary>There are no shader files: any name gives a shader of that name.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>Named shader properties (floats, vectors, colors, textures and texture offsets), as set.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties;

        public Material(Shader shader)
        {
            this.shader = shader;
            m_Properties = new Dictionary<string, object>();
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        T Get<T>(string name, T fallback) { object v; return m_Properties.TryGetValue(name, out v) && v is T ? (T)v : fallback; }

        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        /// <summary>
        /// An unset float gives 0 and an unset color gives white here, where Unity reads the value
        /// the shader declares for the property.
        /// </summary>
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 offset) { m_Properties[name + "_Offset"] = offset; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
    }
}
