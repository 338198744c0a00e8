/*
 * Finds a clip by name in clips_ and plays it on a new AudioSource in a child object of the given
 * parent, placed at that parent's position.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioClip[] clips_ = new AudioClip[0];

    // Plays the clip of that name on a new audio source at the parent.
    public void Play(string clip_name, Transform parent, float volume, float pitch, bool loop) {
        AudioClip clip = Array.Find(clips_, c => c.name == clip_name);

        // An unknown name is only logged, and no child is added to the parent.
        if (clip == null) {
            Debug.Log("AudioManager: no clip named " + clip_name);
            return;
        }

        GameObject sound = new GameObject(clip_name);
        sound.transform.parent = parent;
        sound.transform.position = parent.position;

        AudioSource source = sound.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = loop;
        source.Play();
    }
}
