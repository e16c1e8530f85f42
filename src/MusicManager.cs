/*
 * Plays music through parallel arrays: the mixer index picks both an AudioSource and the
 * AudioMixerSnapshot, which blends in over one second, and the clip index picks from audioClips.
 * The muteMusic testing flag mutes every source instead of playing.
 */
using UnityEngine;


public class MusicManager : MonoBehaviourSingleton<MusicManager>
{

    //Music related variables
	public UnityEngine.Audio.AudioMixerSnapshot[] audioMixerSnapshots;
    public AudioClip[] audioClips;
    public AudioSource[] audioSources;

    public int musicIndex;

    [Header("Testing")]
    public bool muteMusic;

    private int prevInGameMusicIndex = -1;

    private float transitionTime = 1.0f;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();

    }
    // Use this for initialization
    public void Start()
    {   
    }

    void Update ()
    {
    }

    public void Mute(bool mute)
    {
        for(int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].mute = mute;
        }
    }

    public void PlayMusic(int audioMixerIndex, int newClipIndex)
    {
        if (muteMusic)
        {
            Mute(true);
            return;
        }

        // For PlayMusic(1, 3) with musicIndex 2, the previous index becomes 2, source 1 plays clip
        // 3, and snapshot 1 becomes the target.
        prevInGameMusicIndex = musicIndex;
        musicIndex = newClipIndex;
        audioSources[audioMixerIndex].clip = audioClips[musicIndex];
        audioSources[audioMixerIndex].Play();
        audioMixerSnapshots[audioMixerIndex].TransitionTo(transitionTime);
    }
}
