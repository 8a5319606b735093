using UnityEngine;
using System.Collections.Generic;
using EasyFramework;

/// <summary>
/// Loads what the game keeps under Resources/ and holds each loaded asset, so a preloaded or
/// once-used asset is not read again.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
    /// <summary>
    /// The folders under Resources/.
    /// </summary>
    public enum ResourcePath
    {
        Window,
        Popup,
        Widget,
        Char,
        Effect,
        Landscape,
        Obstacle,
        Props,
        Sounds,
        Role,
        Equip,
        GiftChar,
        Clothes,
    }

    /// <summary>
    /// Loaded assets by their path under Resources/, e.g. "Obstacle/O001".
    /// </summary>
    private Dictionary<string, Object> resourceMap = new Dictionary<string, Object>();

    /// <summary>
    /// Loads the asset at "Folder/Name" once and keeps it; null if there is none.
    /// </summary>
    public Object LoadResourceByPath(string path)
    {
        Object resource = null;
        if (!resourceMap.TryGetValue(path, out resource) || resource == null)
        {
            resource = Resources.Load(path);
            if (resource != null)
            {
                resourceMap[path] = resource;
            }
        }
        return resource;
    }

    /// <summary>
    /// A new instance of the prefab, named as the prefab so it can be found by that name.
    /// </summary>
    public GameObject LoadGameObject(ResourcePath path, string name)
    {
        Object prefab = LoadResourceByPath(path.ToString() + "/" + name);
        if (prefab == null)
        {
            Debug.LogError("Prefab: " + path + "/" + name + " IS NOT EXIST!");
            return null;
        }
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        obj.name = name;
        return obj;
    }

    public AudioClip LoadSoundObject(ResourcePath path, string name)
    {
        return LoadResourceByPath(path.ToString() + "/" + name) as AudioClip;
    }

    public Texture LoadTextureObject(ResourcePath path, string name)
    {
        return LoadResourceByPath(path.ToString() + "/" + name) as Texture;
    }

    /// <summary>
    /// Puts the texture on the widget; isPixelPerfect also sizes the widget to the texture.
    /// </summary>
    public void LoadUITexture(UITexture uiTexture, ResourcePath path, string name, bool isPixelPerfect)
    {
        uiTexture.mainTexture = LoadTextureObject(path, name);
        if (isPixelPerfect)
        {
            uiTexture.MakePixelPerfect();
        }
    }
}
