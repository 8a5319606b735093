// Stand-in for the Unity engine: Instantiate's copy of a scene object, by the engine's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Copies the objects, transforms and components, then each component's serialized fields: public or
    // [SerializeField] fields of scripts (all fields of engine components) whose type is a primitive, enum,
    // string, engine value type, engine Object reference, [Serializable] class, or an array/List<T> of these.
    // References into the copied tree point into the copy. Other fields keep what the new component's constructor set.
    internal static class Cloner
    {
        internal static GameObject CloneTree(GameObject src)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyObjects(src, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, map);
            return copy;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.m_name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            Transform t = go.transform, st = src.transform;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = go;
                go.m_components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.m_children) CopyObjects(child.m_gameObject, t, map, pairs);
            return go;
        }

        static void CopyComponent(Component a, Component b, Dictionary<Object, Object> map)
        {
            if (a is Behaviour) ((Behaviour)b).m_enabled = ((Behaviour)a).m_enabled;
            if (a.m_config != null)
            {
                b.m_config = new List<KeyValuePair<string, string>>(a.m_config);
                foreach (KeyValuePair<string, string> kv in a.m_config) ((IPrefabConfigurable)b).Configure(kv.Key, kv.Value);
            }
            CopyFields(a, b, a.GetType(), map, 0);
        }

        static void CopyFields(object a, object b, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !Serialized(f.FieldType, 0)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(b, Copy(f.GetValue(a), f.FieldType, map, depth));
                }
            }
        }

        static bool Serialized(Type t, int level)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || t.IsSerializable;
            if (level == 0 && t.IsArray && t.GetArrayRank() == 1) return Serialized(t.GetElementType(), 1);
            if (level == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0], 1);
            return t.IsClass && !t.IsAbstract && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        static object Copy(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (type.IsArray)
            {
                Array src = (Array)v;
                Array a = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) a.SetValue(Copy(src.GetValue(i), type.GetElementType(), map, depth), i);
                return a;
            }
            if (v is IList && type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) list.Add(Copy(item, type.GetGenericArguments()[0], map, depth));
                return list;
            }
            if (type.IsValueType || v is string) return v;
            if (depth >= 7) return null;
            Type vt = v.GetType();
            object n = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
            CopyFields(v, n, vt, map, depth + 1);
            return n;
        }
    }
}
