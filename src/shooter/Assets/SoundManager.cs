/*
 * Plays one-shot clips through a static instance. PlayClipAtPoint creates a temporary audio source
 * at the world origin, optionally at a given volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
    internal static SoundManager main;

    private void Awake()
    {
        main = this;
    }

    internal void PlaySound(AudioClip soundToPlay)
    {
        AudioSource.PlayClipAtPoint(soundToPlay, Vector2.zero);
    }

    internal void PlaySound(AudioClip soundToPlay, float volume)
    {
        AudioSource.PlayClipAtPoint(soundToPlay, Vector2.zero,volume);
    }
}
