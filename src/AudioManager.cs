using System;
using UnityEngine;

/// <summary>
/// Plays and stops the game's sounds by name, each through its own AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour {

    public Sound[] sounds;

	void Awake () {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        Array.Find(sounds, sound => sound.name == name).source.Play();
    }

    public void Stop(string name)
    {
        Array.Find(sounds, sound => sound.name == name).source.Stop();
    }
}
