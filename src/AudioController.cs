/*
 * Plays sounds through pools of AudioSource components that Start creates on this object: a
 * one-shot pool of sourceCap sources and a looping pool of loopedSourceCap sources. Each play
 * request scans its pool for the first source that is not playing. Positional sounds instead get a
 * temporary GameObject at the given point, and a coroutine destroys it after the clip's length.
 * Stopping a loop lets its current pass finish, and a coroutine then clears the clip. Start must
 * run before any play call, because the pools are only allocated there.
 */
using UnityEngine;
using System.Collections;

public class AudioController : MonoBehaviour {

    public AudioSource[] sources;
    private AudioSource[] loopedSources;
    public int sourceCap = 10;
    public int loopedSourceCap = 5;

    void Start () {

        // Full volume until MasterVolume has been stored.
        AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume", 1.0f);

        // The caps are read only here, so changing them after Start does not resize the pools.
        // LoopedAudio bounds its loops by loopedSourceCap, so that value must still match the
        // array allocated below.
        sources = new AudioSource[sourceCap];

        for (int i = 0; i < sourceCap; i++)
        {
            AudioSource newSource = gameObject.AddComponent<AudioSource>();
            sources[i] = newSource;
            newSource.playOnAwake = false;
        }

        loopedSources = new AudioSource[loopedSourceCap];

        for (int i = 0; i < loopedSourceCap; i++)
        {
            AudioSource newSource = gameObject.AddComponent<AudioSource>();
            newSource.loop = true;
            loopedSources[i] = newSource;
        }
    }

    public void LoopedAudio(AudioClipContainer sound, bool starting)
    {
        if (starting == false)
        {
            for (int i = 0; i < loopedSourceCap; i++)
            {
                // Only the first looped source holding the same clip is stopped. With loop turned
                // off it finishes its current pass instead of cutting off.
                if (sound.clip != null && loopedSources[i].clip == sound.clip)
                {
                    loopedSources[i].loop = false;
                    // The wait is the whole clip length, not the time left in the pass, so the
                    // clip is cleared at or after the moment playback ends.
                    StartCoroutine(EmptyLoop(sound.clip.length, loopedSources[i]));
                    break;
                }
            }
        }
        else
        {
            if (sound.clip != null)
            {
                for (int i = 0; i < loopedSourceCap; i++)
                {
                    // A looped source counts as free once it stops playing. If every source is
                    // busy, the loop does not start and nothing is logged.
                    if (loopedSources[i].isPlaying == false)
                    {
                        loopedSources[i].clip = sound.clip;
                        loopedSources[i].loop = true;
                        loopedSources[i].volume = sound.volume;
                        loopedSources[i].Play();
                        break;
                    }
                }
            }
            else
            {
                Debug.Log("No Sound Clip Recieved");
            }
        }
    }

    public void PlayAudioOneShot(AudioClipContainer sound)
    {
        if (sound.clip != null)
        {
            for (int i = 0; i < sources.Length; i++)
            {
                // If all sourceCap sources are busy, the sound is skipped without a message.
                if (sources[i].isPlaying == false)
                {
                    sources[i].volume = sound.volume;
                    sources[i].PlayOneShot(sound.clip);
                    break;
                }
            }
        }
        else
        {
            Debug.Log("No Sound Clip Recieved");
        }  
    }

    public void PlayThreeDAudio(AudioClipContainer sound, Vector3 location)
    {
        if (sound.clip != null)
        {
            GameObject soundGameObject = new GameObject();
            // The suffix marks these temporary objects in the hierarchy.
            soundGameObject.name = sound.clip.name + "(AUDIO)";
            soundGameObject.transform.position = location;
            AudioSource newSource = soundGameObject.AddComponent<AudioSource>();
            newSource.loop = false;
            newSource.playOnAwake = false;
            newSource.volume = sound.volume;
            newSource.PlayOneShot(sound.clip);

            // Destroying the object after the clip's length also removes its AudioSource.
            StartCoroutine(RemoveThreeDAudio(sound.clip.length, soundGameObject));
        }
        else
        {
            Debug.Log("No Sound Clip Recieved");
        }
    }

    private IEnumerator RemoveThreeDAudio(float lifetime, GameObject target)
    {
        yield return new WaitForSeconds(lifetime);
        Destroy(target);
    }

    private IEnumerator EmptyLoop(float lifetime, AudioSource target)
    {
        yield return new WaitForSeconds(lifetime);
        target.clip = null;
    }
}
