using DG.Tweening;
using UnityEngine;

public class CQPlayAudioClip : NodeCompleteAction
{
    public AudioClip ac;
    private AudioSource a;

    void Awake()
    {
        
    }

    public override string GetTypeName()
    {
        return "沙雕系/播放声音";
    }

    /// <summary>
    /// Only marks the action finished; ac is not played here.
    /// </summary>
    public override void OnComplete()
    {
        FinishActing = true;
    }

}
