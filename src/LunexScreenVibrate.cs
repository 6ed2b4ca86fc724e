/*
 * Node completion action that shakes the camera at SceneCanvas/SceneCamera for druation seconds
 * with strength, then sets FinishActing.
 */
using UnityEngine;
using DG.Tweening;

public class LunexScreenVibrate : NodeCompleteAction
{
    public float druation = 2f;
    public Vector3 strength=new Vector3(10,50,0);
    public override string GetTypeName()
    {
        return "沙雕系/抖动屏幕";
    }

    public override void OnComplete()
    {
        print("开始抖动屏幕");
        GameObject.Find("SceneCanvas/SceneCamera").transform.DOShakePosition(druation, strength, 10, 90, false, true);
        FinishActing = true;
    }
}
