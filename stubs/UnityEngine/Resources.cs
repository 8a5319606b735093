// Stand-in for the Unity engine: Resources (loads the files under Engine.ResourcesFolder by path without extension).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, string[]> s_files = new Dictionary<string, string[]>();

        // Resources/<path>.<ext>: .txt/.bytes/.xml/.json/.csv a TextAsset, .prefab a GameObject prefab, .wav/.ogg/.mp3 an
        // AudioClip, .png/.jpg a Texture2D, .mat a Material (placeholder art is an empty file). Missing: null.
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string file in Files(path))
            {
                Object asset;
                if (!s_cache.TryGetValue(file, out asset))
                {
                    asset = LoadFile(file);
                    if (asset == null) continue;
                    asset.m_name = Path.GetFileNameWithoutExtension(file);
                    s_cache[file] = asset;
                }
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        // The files a resource path names, matched without regard to case as the engine does.
        static string[] Files(string path)
        {
            string[] files;
            if (s_files.TryGetValue(path, out files)) return files;
            string dir = Engine.ResourcesFolder;
            string[] parts = path.Replace('\\', '/').Split('/');
            List<string> found = new List<string>();
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Array.Find(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0],
                    d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
            if (dir != null && Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir))
                    if (string.Equals(Path.GetFileNameWithoutExtension(file), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase))
                        found.Add(file);
            return s_files[path] = found.ToArray();
        }

        static Object LoadFile(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".txt": case ".bytes": case ".xml": case ".json": case ".csv":
                    return new TextAsset { m_bytes = File.ReadAllBytes(file) };
                case ".prefab": return PrefabLoader.LoadAsset(file);
                case ".wav": case ".ogg": case ".mp3": return new AudioClip();
                // Every image loads here as a blank 1 by 1 Texture2D, whatever the file holds;
                // Unity loads the picture at its own size.
                case ".png": case ".jpg": return new Texture2D(1, 1);
                // The file's contents are not read here: each material gets the Diffuse shader,
                // while Unity loads the shader and properties the material asset holds.
                case ".mat": return new Material(Shader.Find("Diffuse"));
            }
            return null;
        }
    }
}
