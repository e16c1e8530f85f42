/*
 * Plays named audio clips as one-shots through the AudioSource on this GameObject. Awake indexes
 * gameSounds by name, and SetSoundData indexes a CommonSoundData's sfx by name while zeroing a
 * per-name cooldown in lastPlayed. Update counts each positive cooldown down by frame time;
 * PlaySFX plays only when its cooldown is at or below zero, then resets it to
 * maxTimeToReplaySound. SetSoundData must register a name before PlaySFX uses it, because unboxing
 * a missing entry throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviourSingleton<SoundManager> {
    //This SoundManager need to be on a GameObject with AudioSource on it
    public CommonSoundData soundData;
    public SoundData[] gameSounds;
    public Hashtable sfxHashTable = new Hashtable();
    public Hashtable gameSoundsHash = new Hashtable();
    public AudioSource audioSource;

    //Queue
    public Queue<string> soundToPlayQueue;
    public Queue<float> volumeToPlayQueue;
    public int maxSoundsInSoundToPlayQueue = 50;

    //This is to control playing a sound (sfx) too rapidly
    public Hashtable lastPlayed = new Hashtable();
    public float maxTimeToReplaySound = 0.5f;

    protected override void Awake() {
        base.Awake();
        audioSource = GetComponent<AudioSource>();

        soundToPlayQueue = new Queue<string>(maxSoundsInSoundToPlayQueue);
        volumeToPlayQueue = new Queue<float>(maxSoundsInSoundToPlayQueue);

        for (int cntr = 0; cntr < gameSounds.Length; cntr++) {
            // Duplicate names keep the last entry's clip, since the indexer overwrites.
            gameSoundsHash [gameSounds[cntr].name] = gameSounds[cntr].sound;
        }
    }

    protected void Start() {
        
    }

    public void SetSoundData(CommonSoundData soundDataRef) {
        soundData = soundDataRef;

        for (int cntr = 0; cntr < soundData.sfx.Length; cntr++) {
            sfxHashTable [soundData.sfx [cntr].name] = soundData.sfx [cntr].sound;
            // Starting at zero lets each sfx play on its first request.
            lastPlayed [soundData.sfx [cntr].name] = 0.0f;
        }
    }

    void Update() {
        if (soundData != null) {
            for (int cntr = 0; cntr < soundData.sfx.Length; cntr++) {
                // A cooldown of 0.5 at 60 fps reaches zero after about 30 frames; a value slightly
                // below zero still counts as ready.
                if ((float)lastPlayed [soundData.sfx [cntr].name] > 0.0f) {
                    lastPlayed [soundData.sfx [cntr].name] = (float)lastPlayed [soundData.sfx [cntr].name] - Time.deltaTime;
                }
            }
        }
    }

    public AudioSource GetAudioSource() {
        return audioSource;
    }

    public void PlaySound(string name) {
        // Not throttled by lastPlayed, unlike PlaySFX.
        GetAudioSource().PlayOneShot((AudioClip)gameSoundsHash[name], 1.0f);
    }

    public void PlaySFX(string name) {
        if ((float)lastPlayed [name] <= 0.0f) {
            GetAudioSource().PlayOneShot((AudioClip)sfxHashTable[name], 1.0f);
            lastPlayed [name] = maxTimeToReplaySound;
        }
    }

    public void PlaySFX(string name, float volume) {
        if ((float)lastPlayed [name] <= 0.0f) {
            GetAudioSource().PlayOneShot((AudioClip)sfxHashTable[name], volume);
            lastPlayed [name] = maxTimeToReplaySound;
        }
    }
}
