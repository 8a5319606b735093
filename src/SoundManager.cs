/*
 * A lazily created singleton that plays sounds through per-type pools of Hydrogen AudioStack
 * objects, keyed by the SoundType name. PlaySound looks the name up in the scene SoundController's
 * list to get its clip, type and priority; names not in the list are loaded from ResourceManager
 * as effects. Awake reads bMusic and bSound from PlayerPrefs, and these flags gate background
 * music and all other sounds. ModifyMusicState, ModifySoundState and Modify3DSoundState apply the
 * flags again, to playing background items, pooled sounds and registered 3D sources, after the
 * flags change.
 */
using UnityEngine;
using System.Collections.Generic;
using JaldeLio.Table;
using Hydrogen.Core;

//use Hydrogen lib
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// volatile together with the lock in Instance gives double-checked creation, so the lock is
    /// taken only while no instance is known.
    /// </summary>
    private static volatile SoundManager _staticInstance; 

    public bool Persistent = true;

    // a Dictionary, tracking all of our AudioStacks
    private Dictionary<string, AudioStack> AudioStackMap = new Dictionary<string, AudioStack>();
    /// <summary>
    /// Set in Awake from the object tagged SoundController. If no such object exists it stays null,
    /// and every PlaySound call takes the resource fallback.
    /// </summary>
    private SoundController soundController;
    /// <summary>
    /// Holds the 3D sources registered through Add3DSoundToList; their mute setting follows bSound.
    /// </summary>
    private List<AudioSource> Audio3DStackList = new List<AudioSource>();
    public static bool bMusic;
    public static bool bSound;

    private static readonly object _syncRoot = new object(); 

    public static SoundManager Instance
    {
        get
        {
            if (_staticInstance == null)
            {
                lock (_syncRoot)
                {
                    // Reuses a SoundManager already in the scene; otherwise it adds one to the
                    // existing Hydrogen object or to a newly created one.
                    _staticInstance = FindObjectOfType(typeof(SoundManager)) as SoundManager;

                    if (_staticInstance == null)
                    {
                        GameObject hydrogenSystem = GameObject.Find("Hydrogen") ?? new GameObject("Hydrogen");
                        hydrogenSystem.AddComponent<SoundManager>();
                        _staticInstance = hydrogenSystem.GetComponent<SoundManager>();
                    }
                }
            }   

            return _staticInstance;  
        }   
    }

    public static bool Exists()
    {   
        return _staticInstance != null; 
    } 

    protected void Awake() 
    {
        // if we want to be extra sure everything lives between scenes, DontDestroy on it
        if (this.Persistent) 
		{
            DontDestroyOnLoad(this.gameObject);
		}

        GameObject soundControllerObj = GameObject.FindGameObjectWithTag("SoundController");
        if (soundControllerObj == null)
        {
            Debug.LogError("You must add sound controller in the scene");
        }
        else
        {
            soundController = soundControllerObj.GetComponent<SoundController>();
        }


        // If either setting is missing (-1), both are reset to on. Otherwise only a stored 1 means
        // on, so 0 or any other number turns that setting off.
        if (PlayerPrefs.GetInt("Music", -1) == -1 || PlayerPrefs.GetInt("Sound", -1) == -1)
        {
            PlayerPrefs.SetInt("Music", 1);
            bMusic = true;// current music is on

            PlayerPrefs.SetInt("Sound", 1);
            bSound = true;
        }
        else
        {
            //modify music and sound state
            if (PlayerPrefs.GetInt("Music", -1) == 1)
            {
                bMusic = true;// current music is on
            }
            else
            {
                bMusic = false;
            }

            if (PlayerPrefs.GetInt("Sound", -1) == 1)
            {
                bSound = true;
            }
            else
            {
                bSound = false;
            }
        }
    }

    public void PlaySound(string SoundName, bool isLoop, bool isNeedRestart = false, float Volume = 1)
    {
        SoundController.SoundSourceItem curSouceItem = null;

        if (soundController != null)
        {
            // The loop does not break, so when several items share a name the last one wins.
            foreach (SoundController.SoundSourceItem souceItem in soundController.soundList)
            {
                if (souceItem.soundName == SoundName)
                {
                    curSouceItem = souceItem;
                }
            }
        }

        if (curSouceItem != null)
        {
            // With sound off, every type except BACKGROUND returns here. Music is not blocked at
            // this point; it is muted further down with a target volume of zero.
            if ((curSouceItem.soundType != SoundType.BACKGROUND) && bSound == false)
            {
                return;
            }

            AudioStack curStack;

            // Each pool is created on first use as a child named after its type plus POOL, so each
            // type maps to exactly one AudioStack.
            if (!AudioStackMap.TryGetValue(curSouceItem.soundType.ToString(), out curStack))
            {
                curStack = new GameObject(curSouceItem.soundType.ToString() + "POOL") { transform = { parent = this.gameObject.transform } }.AddComponent<AudioStack>();
                AudioStackMap.Add(curSouceItem.soundType.ToString(), curStack);
            }

            // A loaded item is restarted only when the caller asks for it; otherwise a new item is
            // added, even if the same name is already loaded.
            if (curStack.IsLoaded(SoundName) && isNeedRestart)
            {
                curStack.LoadedItems[SoundName].Restart();
            }
            else
            {
                AudioStackItem StackItem = new AudioStackItem(curSouceItem.Clip, SoundName, isLoop);
                StackItem.Priority = curSouceItem.Priority;
                
                //set sound Volume
                if (curSouceItem.soundType == SoundType.BACKGROUND)
                {
                    if (bMusic == false)
                    {
                        StackItem.TargetVolume = 0;
                    }
                    else
                    {
                        // Background music plays at a fixed 0.2 whatever the Volume argument is.
                        StackItem.TargetVolume = 0.2f;
                    }
                }
                else
                {
                    if (bSound)
                    {
                        StackItem.TargetVolume = Volume;
                    }
                }
                
                curStack.Add(StackItem);
            }
        }
        else
        {
            if (bSound == false)
            {
                return;
            }

            // Names missing from the SoundController list are loaded from the Sounds resource path
            // and always go into the EFFECT pool with priority 5000.
            AudioClip soundClip = ResourceManager.Instance.LoadSoundObject(ResourceManager.ResourcePath.Sounds, SoundName);
            if (soundClip == null)
            {
                Debug.LogError("Sound: " + SoundName + " IS NOT EXIST!");
                return;
            }
            AudioStack curStack;
            if (!AudioStackMap.TryGetValue(SoundType.EFFECT.ToString(), out curStack))
            {
                curStack = new GameObject(SoundType.EFFECT.ToString() + "POOL") { transform = { parent = this.gameObject.transform } }.AddComponent<AudioStack>();
                AudioStackMap.Add(SoundType.EFFECT.ToString(), curStack);
            }

            if (curStack.IsLoaded(SoundName) && isNeedRestart)
            {
                curStack.LoadedItems[SoundName].Restart();
            }
            else
            {
                AudioStackItem StackItem = new AudioStackItem(soundClip, SoundName, isLoop);
                StackItem.Priority = 5*1000;
                StackItem.TargetVolume = Volume;
                curStack.Add(StackItem);
            }
        }
    }

    public void StopSound(string SoundName)
    {
        foreach (KeyValuePair<string,AudioStack> item in AudioStackMap)
        {
            item.Value.Remove(SoundName);
        }
    }

    /// <summary>
    /// Only items that are playing right now are updated, to 0 when music is off and 0.2 when it is
    /// on; stopped items keep their volume.
    /// </summary>
    public void ModifyMusicState()
    {
        if (AudioStackMap.ContainsKey(SoundType.BACKGROUND.ToString()))
        {
            foreach (KeyValuePair<string, AudioStackItem> item in AudioStackMap[SoundType.BACKGROUND.ToString()].LoadedItems)
            {

                if (AudioStackMap[SoundType.BACKGROUND.ToString()].IsPlaying(item.Key))
                {
                    if (bMusic == false)
                    {
                        item.Value.TargetVolume = 0;
                        Debug.Log("CloseSound");
                    }
                    else
                    {
                        item.Value.TargetVolume = 0.2f;
                        Debug.Log("OpenSound");
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Acts only when sound is off, removing every loaded item from the given pool. BACKGROUND is
    /// skipped, since ModifyMusicState handles music.
    /// </summary>
    public void ModifySoundState(SoundType soundType)
    {
        if (bSound)
        {
            return;
        }

        //remove sound from list
        if (AudioStackMap.ContainsKey(soundType.ToString()) && soundType != SoundType.BACKGROUND)
        {
            foreach (KeyValuePair<string, AudioStackItem> item in AudioStackMap[soundType.ToString()].LoadedItems)
            {
                AudioStackMap[soundType.ToString()].Remove(item.Key);
            }
        }
    }

    /// <summary>
    /// //manage 3D Sound
    /// </summary>
    public void Modify3DSoundState()
    {
        // Null entries are skipped, so destroyed sources still in the list do no harm here.
        foreach (AudioSource curAudioSource in Audio3DStackList)
        {
            if (bSound)
            {
                if (curAudioSource != null)
                {
                    curAudioSource.mute = false;
                }
            }
            else
            {
                if (curAudioSource != null)
                {
                    curAudioSource.mute = true;
                }
            }
        }
    }

    /// <summary>
    /// Applies the current bSound mute setting at registration, so a source added after a toggle
    /// starts in the right state.
    /// </summary>
    public void Add3DSoundToList(AudioSource curAudioSource)
    {
        if (curAudioSource != null)
        {
            if (bSound)
            {
                curAudioSource.mute = false;
            }
            else
            {
                curAudioSource.mute = true;
            }
            Audio3DStackList.Add(curAudioSource);
        }
    }

    public void Remove3DSoundFromList(AudioSource curAudioSource)
    {
        if (curAudioSource != null && Audio3DStackList != null)
        {
            Audio3DStackList.Remove(curAudioSource);
        }
    }
}
