/*
 * Plays ac when the node completes, through an AudioSource this component adds to its own
 * GameObject in Awake.
 */
using DG.Tweening;
using UnityEngine;

public class CQPlayAudioClip : NodeCompleteAction
{
    public AudioClip ac;
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    public override string GetTypeName()
    {
        return "沙雕系/播放声音";
    }

    /// <summary>
    /// Plays ac through audioSource.
    /// </summary>
    public override void OnComplete()
    {
        audioSource.clip = ac;
        audioSource.Play();
        FinishActing = true;
    }

}
