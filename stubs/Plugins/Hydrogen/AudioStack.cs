// Stand-in for the Hydrogen.Core audio library: AudioStack, a pool of sounds played through
// AudioSource components on its object (state only; nothing sounds).
using System.Collections.Generic;
using UnityEngine;

namespace Hydrogen.Core
{
    public class AudioStack : MonoBehaviour
    {
        /// <summary>The items in the stack by name; a one-shot item leaves once its source stops.</summary>
        public Dictionary<string, AudioStackItem> LoadedItems = new Dictionary<string, AudioStackItem>();

        public bool IsLoaded(string name)
        {
            return LoadedItems.ContainsKey(name);
        }

        public bool IsPlaying(string name)
        {
            AudioStackItem item;
            return LoadedItems.TryGetValue(name, out item) && item.Source != null && item.Source.isPlaying;
        }

        /// <summary>Starts the item on a source of its own; an item of the same name is replaced.</summary>
        public void Add(AudioStackItem item)
        {
            Remove(item.Name);
            item.Source = gameObject.AddComponent<AudioSource>();
            item.Source.clip = item.Clip;
            item.Source.loop = item.Loop;
            item.Source.volume = item.TargetVolume;
            item.Source.Play();
            LoadedItems[item.Name] = item;
        }

        /// <summary>Stops the item of that name and frees its source.</summary>
        public void Remove(string name)
        {
            AudioStackItem item;
            if (!LoadedItems.TryGetValue(name, out item)) return;
            LoadedItems.Remove(name);
            if (item.Source != null)
            {
                item.Source.Stop();
                Destroy(item.Source);
            }
            item.Source = null;
        }

        void Update()
        {
            foreach (AudioStackItem item in new List<AudioStackItem>(LoadedItems.Values))
            {
                if (item.Source == null || (!item.Loop && !item.Source.isPlaying))
                {
                    Remove(item.Name);
                }
                else
                {
                    item.Source.volume = item.TargetVolume;
                }
            }
        }
    }
}
