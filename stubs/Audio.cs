// Stand-in for the audio toolkit (AudioController, AudioObject): no sound is made. It keeps what
// plays, the music and whether it is paused, the global volume and the music and sound on/off flags.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour
{
    internal string audioID;
    public float pitch = 1;
}

public static class AudioController
{
    public static bool isMusicOn = true;
    public static bool isSoundEffectOn = true;
    public static string music;
    public static bool musicPaused;
    public static float globalVolume = 1;
    /// <summary>Every sound started, in order; the host empties it when it has shown them.</summary>
    public static List<string> played = new List<string>();
    /// <summary>The sounds still playing (Play), until Stop or StopAll.</summary>
    internal static List<AudioObject> playing = new List<AudioObject>();

    internal static void Clear()
    {
        isMusicOn = isSoundEffectOn = true;
        music = null;
        musicPaused = false;
        globalVolume = 1;
        played.Clear();
        playing.Clear();
    }

    public static AudioObject Play(string audioID)
    {
        AudioObject a = new GameObject("AudioObject " + audioID).AddComponent<AudioObject>();
        a.gameObject.AddComponent<AudioSource>();
        a.audioID = audioID;
        played.Add(audioID);
        playing.Add(a);
        return a;
    }

    public static void Stop(string audioID, float fadeOut)
    {
        foreach (AudioObject a in playing.FindAll(a => a.audioID == audioID))
        {
            playing.Remove(a);
            Object.Destroy(a.gameObject);
        }
    }

    public static void StopAll()
    {
        foreach (AudioObject a in playing) Object.Destroy(a.gameObject);
        playing.Clear();
        music = null;
    }

    public static void PlaySoundEffect(string audioID)
    {
        if (isSoundEffectOn) played.Add(audioID);
    }

    public static void PlaySoundEffect(string audioID, float volume, float delay, float startTime, float pitch)
    {
        PlaySoundEffect(audioID);
    }

    public static void PlayMusic(string audioID)
    {
        music = audioID;
        musicPaused = false;
    }

    public static void PauseMusic(float fadeOut) { musicPaused = true; }
    public static void UnpauseMusic(float fadeIn) { musicPaused = false; }
    public static void SetGlobalVolume(float volume) { globalVolume = volume; }
}
