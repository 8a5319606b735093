// Stand-in for the Hydrogen.Core audio library: AudioStackItem, one sound of an AudioStack
// (state only; nothing sounds).
using UnityEngine;

namespace Hydrogen.Core
{
    public class AudioStackItem
    {
        public AudioClip Clip;
        public string Name;
        public bool Loop;
        /// <summary>Kept with the item; the stack does not read it.</summary>
        public int Priority;
        /// <summary>The volume the item's source is brought to each frame.</summary>
        public float TargetVolume = 1f;
        /// <summary>The source playing the item, while it is in a stack.</summary>
        public AudioSource Source;

        public AudioStackItem(AudioClip clip, string name, bool loop)
        {
            Clip = clip;
            Name = name;
            Loop = loop;
        }

        /// <summary>Plays the item again from its start.</summary>
        public void Restart()
        {
            if (Source == null) return;
            Source.Stop();
            Source.Play();
        }
    }
}
