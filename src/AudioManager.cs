/*
 * Holds one persistent object with an AudioSource for each configured Sound and plays clips by
 * name. Awake registers the static instance, keeps the object across scene loads and creates the
 * sources. Play finds the Sound by name and randomizes its volume and pitch before playing.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public Sound[] sounds;
    public static AudioManager instance = null;

    void Awake() {
        if (instance == null){
            instance = this;
        }
        else if(instance != this){
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        foreach (Sound sound in sounds) {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.loop = sound.loop;
        }
    }

    public void Play(string sound) {
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null) {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        // Variance is split evenly around the base value: volume 1 with volumeVariance 0.2 gives a
        // factor between 0.9 and 1.1.
        s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));
        s.source.Play();
    }

    public static AudioManager Instance() {
        if (instance != null) {
            return instance;
        }
        instance = new GameObject("AudioManager").AddComponent<AudioManager>();
        return instance;
    }
}
