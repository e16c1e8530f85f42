/*
 * Serializable pairing of an audio clip with a name for inspector editing.
 */
using UnityEngine;

[System.Serializable]
public class SoundData
{
    public AudioClip sound;
    public string name;
}
