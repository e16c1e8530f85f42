/*
 * Tests for the sound and music managers run in a scene set up by SceneTest. They check playback
 * through the text log in output and through the state of the scene's music audio sources, and use
 * Host.RunFrame to advance time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
    /// <summary>
    /// Counts the log lines containing the text, so an assertion can check how many times a play
    /// happened.
    /// </summary>
    int Played(string what) => output.ToString().Split('\n').Count(line => line.Contains(what));

    [Fact]
    public void PlaySoundPlaysTheNamedClip()
    {
        SoundManager.Instance.PlaySound("Click");
        Assert.Equal(1, Played("SoundManager plays once Click at volume 1"));
    }

    [Fact]
    public void AnEffectCannotReplayUntilItsTimerHasRunDown()
    {
        SoundManager.Instance.PlaySFX("Splash");
        // Blocked, because the first call's timer is still running.
        SoundManager.Instance.PlaySFX("Splash");
        Host.RunFrame(0.3f);
        // Still blocked after 0.3s, so only one Splash line is logged.
        SoundManager.Instance.PlaySFX("Splash", 0.4f);
        Assert.Equal(1, Played("plays once Splash"));

        Host.RunFrame(0.3f);
        SoundManager.Instance.PlaySFX("Splash", 0.4f);
        Assert.Equal(1, Played("SoundManager plays once Splash at volume 0.4"));
    }

    [Fact]
    public void PlayMusicPlaysTheClipOnTheSourceAndTransitionsOrMutesInstead()
    {
        MusicManager.Instance.PlayMusic(1, 0);
        AudioSource source = scene.music.audioSources[1];
        Assert.Same(scene.music.audioClips[0], source.clip);
        Assert.True(source.isPlaying);
        Assert.Contains("AudioMixerSnapshot Action transition over 1s", output.ToString());

        MusicManager.Instance.muteMusic = true;
        // With muteMusic set, the sources are muted and no clip is assigned to source 0.
        MusicManager.Instance.PlayMusic(0, 1);
        Assert.All(scene.music.audioSources, s => Assert.True(s.mute));
        Assert.Null(scene.music.audioSources[0].clip);
    }

    class ReadsMusicManagerOnAwake : MonoBehaviour
    {
        void Awake() => Assert.NotNull(MusicManager.Instance);
    }

    [Fact]
    public void AManagerReadByAnEarlierObjectBeforeItsAwakeStays()
    {
        // Builds a fresh inactive scene so that both Awake calls run on activation, with the
        // reader ahead of the manager.
        Host.Unload();
        var root = new GameObject("Scene");
        root.SetActive(false);
        var reader = new GameObject("Reader");
        reader.transform.SetParent(root.transform);
        reader.AddComponent<ReadsMusicManagerOnAwake>();
        var music = new GameObject("MusicManager");
        music.transform.SetParent(root.transform);
        music.AddComponent<MusicManager>();

        root.SetActive(true);
        // The manager read early must not be destroyed as a duplicate.
        Assert.True(music);
        Assert.Same(music, MusicManager.Instance.gameObject);
    }
}
