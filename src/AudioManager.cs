/*
 * Keeps one scene's music and effect sources behind static calls. Awake stores the newest instance
 * and applies the stored volumes, and Start plays the music clip. The static methods act on that
 * instance, so they need a scene whose AudioManager has already woken.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects of a scene. The volumes are static, so they hold across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour {

    public static AudioManager instance;
    public AudioSource music;
    public AudioSource sfx;
    public AudioClip buttonClick;
    public AudioClip getCoin;

    /// <summary>
    /// Each setter stores its volume here first, so the AudioManager of the next scene applies the
    /// same level in its Awake.
    /// </summary>
    static float musicVolume = 1;
    static float sfxVolume = 1;

    void Awake()
    {
        instance = this;
        music.volume = musicVolume;
        sfx.volume = sfxVolume;
    }

    void Start () {
        music.Play();
    }

    public static void PlayButtonClick()
    {
        PlaySound(instance.buttonClick);
    }

    public static void PlayButtonGetCoin()
    {
        PlaySound(instance.getCoin);
    }

    public static void PlaySound(AudioClip clip)
    {
        instance.sfx.PlayOneShot(clip);
    }

    public static void SetSFXVolume(float volume)
    {
        sfxVolume = volume;
        instance.sfx.volume = volume;
    }

    public static void SetMusicVolume(float volume)
    {
        musicVolume = volume;
        instance.music.volume = volume;
    }
}
