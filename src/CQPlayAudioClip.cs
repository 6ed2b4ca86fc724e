using DG.Tweening;
using UnityEngine;

public class CQPlayAudioClip : NodeCompleteAction
{
    public AudioClip ac;
    private AudioSource a;

    void Awake()
    {
        a = gameObject.AddComponent<AudioSource>();
    }

    public override string GetTypeName()
    {
        return "沙雕系/播放声音";
    }

    /// <summary>
    /// Plays ac through a.
    /// </summary>
    public override void OnComplete()
    {
        a.clip = ac;
        a.Play();
        FinishActing = true;
    }

}
