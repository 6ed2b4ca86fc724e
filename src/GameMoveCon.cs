/*
 * Slides gameRoot between three horizontal positions and keeps the two arrow buttons in step with
 * it. Start picks the slide distance bjz from the screen's aspect ratio, then applies the starting
 * index. MoveBtn steps the index by its argument and calls MoveGame, which tweens to the new
 * position and asks that position's NodeController to check completion. onMove stays true while a
 * tween runs, so presses during a slide are dropped.
 */
using UnityEngine;
using DG.Tweening;

public class GameMoveCon : MonoBehaviour
{
    //0为左边，1为中间，2为右边
    /// <summary>
    /// 0为左边，1为中间，2为右边
    /// </summary>
    public int nowMoveIndex = 1;//当前的状态，主要用于关卡4

    public Transform gameRoot;
    public GameObject rightBtn;
    public GameObject leftBtn;
    /// <summary>
    /// Slide distance in local units: index 0 moves gameRoot to +bjz, index 2 to -bjz.
    /// </summary>
    public float bjz;
    private float speed=0.4f;
    public float v;
    private bool onMove;
    public NodeController[] nc;
    private void Start()
    {
        v = 0;

        print(Screen.width);
        print(Screen.height);
        if (Screen.width > Screen.height)
        {
            //废柴安卓
            //当长宽相等就取得是bjz=600
            v = (float)Screen.height / Screen.width;

        }
        else if (Screen.height > Screen.width)
        {
            //正常使用

            v = (float)Screen.width / Screen.height;
        }
        else
        {
            //废柴苹果
            bjz = 600;
        }
        //设置此比例比较的小数点位数
        v = float.Parse(v.ToString("#0.0000"));
        // v is the short side over the long side. Checks run in order and the first match wins:
        // 1080×1920 gives 0.5625 → 600, while v = 0.6 already matches 0.625 (gap 0.025) → 560. A
        // square screen leaves v at 0, which matches none, so bjz ends at 600.
        if (Mathf.Abs(0.5f - v) <= 0.03f)
        {
            bjz = 640;
        }
        else if (Mathf.Abs(0.5625f - v) <= 0.03f)
        {
            bjz = 600;
        }
        else if (Mathf.Abs(0.625f - v) <= 0.03f)
        {
            bjz = 560;
        }
        else if (Mathf.Abs(0.6f - v) <= 0.03f)
        {
            bjz = 575;
        }
        else if (Mathf.Abs(0.4615f - v) <= 0.03f)
        {
            bjz = 640;
        }
        else
        {
            bjz = 600;
        }
        // Applies the starting nowMoveIndex, 1 unless changed, so the view opens at that position.
        MoveGame();
    }


    public void MoveBtn(int i)
    {
        if (onMove)
        {
            return;
        }
        // Movement is also blocked while BagCon.instance.ismove is false.
        if (!BagCon.instance.ismove)
        {
            return;
        }
        // The click sound plays even when the step below is rejected.
        SoundController.instance.PlaySoundEffect(SoundController.instance.acs[0]);
        // i is a step: from index 1, -1 goes to 0 and +1 goes to 2, while a step past either end
        // changes nothing.
        if (nowMoveIndex + i >= 0 && nowMoveIndex + i <= 2)
        {
            nowMoveIndex += i;
            MoveGame();
        }

    }
    public void MoveGame()
    {
        // Each case sets onMove until its tween completes and hides the arrow that would lead past
        // that end.
        switch (nowMoveIndex)
        {
            case 0:
                onMove = true;
                gameRoot.DOLocalMoveX(bjz, speed).OnComplete(delegate() { onMove = false; });
                leftBtn.SetActive(false);
                rightBtn.SetActive(true);
                break;
            case 1:
                onMove = true;
                gameRoot.DOLocalMoveX(0, speed).OnComplete(delegate () { onMove = false; });
                leftBtn.SetActive(true);
                rightBtn.SetActive(true);
                break;
            case 2:
                onMove = true;
                gameRoot.DOLocalMoveX(-bjz, speed).OnComplete(delegate () { onMove = false; });
                leftBtn.SetActive(true);
                rightBtn.SetActive(false);
                break;
        }
        // nc needs an entry for each index 0–2; an empty or destroyed entry fails Unity's object
        // truth test and is skipped.
        if (nc[nowMoveIndex])
        {
            nc[nowMoveIndex].CheckCompletion();
        }

    }
    /// <summary>
    /// /显示完成的同时播放动画,1移动类型，2持续时间
    /// </summary>
    /// <param name="i"></param>
    /// <param name="t"></param>
    public void MoveGame(int i, float t)
    {
        // Uses the same positions as MoveGame() but with a caller-chosen duration; it ignores
        // onMove, calls no CheckCompletion, and stores i only after the tween starts.
        switch (i)
        {
            case 0:
                onMove = true;
                gameRoot.DOLocalMoveX(bjz, t).OnComplete(delegate () { onMove = false; });
                leftBtn.SetActive(false);
                rightBtn.SetActive(true);
                break;
            case 1:
                onMove = true;
                gameRoot.DOLocalMoveX(0, t).OnComplete(delegate () { onMove = false; });
                leftBtn.SetActive(true);
                rightBtn.SetActive(true);
                break;
            case 2:
                onMove = true;
                gameRoot.DOLocalMoveX(-bjz, t).OnComplete(delegate () { onMove = false; });
                leftBtn.SetActive(true);
                rightBtn.SetActive(false);
                break;
        }
        nowMoveIndex = i;

    }

}
