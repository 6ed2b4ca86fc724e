/*
 * Keeps the last-woken instance in a static field and plays a given clip, with loop and volume,
 * through the AudioSource on its own object.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController instance;

    public AudioClip[] acs;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Plays clip through this object's AudioSource.
    /// </summary>
    public void PlaySoundEffect(AudioClip clip, bool loop = false, float volume = 1)
    {
        // Expects an AudioSource on this object, as DemoScene's Game has.
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
    }
}
