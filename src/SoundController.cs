using UnityEngine;
using System.Collections.Generic;

public enum SoundType
{
    BACKGROUND = 0,
    EFFECT,
}

/// <summary>
/// The scene's sound list (tag SoundController). SoundManager plays a listed name from its clip,
/// in the pool of its type; names not listed are loaded from the Sounds folder.
/// </summary>
public class SoundController : MonoBehaviour
{
    [System.Serializable]
    public class SoundSourceItem
    {
        public string soundName;
        public SoundType soundType;
        public AudioClip Clip;
        public int Priority;
    }

    public List<SoundSourceItem> soundList = new List<SoundSourceItem>();
}
