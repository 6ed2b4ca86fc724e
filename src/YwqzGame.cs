/*
 * Tap-to-fill game: each accepted tap adds 0.2 to jdv, shown on the slider, and Update drains it
 * by 0.1 per second. Taps are locked after each one until a 0.5 s timer tween unlocks them, or, on
 * overfill, a 5 s drain. The first time target is seen active, all tweens are cleared and the
 * meter restarts; after that, filling the meter to 1 ends the game and shows nextgo.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YwqzGame : MonoBehaviour
{
    public float jdv = 0;
    public Slider sl;
    /// <summary>
    /// False while a tap's animation runs; ClickBtn ignores taps until a tween callback sets it
    /// back.
    /// </summary>
    public bool iscan=true;

    public GameObject target;
    public GameObject g1;
    public GameObject g2;
    public GameObject g3;
    public GameObject g4;
    public GameObject g5;
    public bool isOver = false;
    private GameObject timer;
    public GameObject nextgo;
    private bool targetAppeared=false;
    void Start()
    {
        UpdateSliderShow();
        timer = new GameObject("t");
    }


    private void OnDestroy()
    {
        Destroy(timer);
    }
    public void ClickBtn()
    {
        if (isOver) return;
        if (!iscan) return;
        // With target active, a full meter finishes the game; without it, a full meter only starts
        // the 5 s penalty.
        if (target.activeSelf)
        {
            g1.SetActive(false);
            iscan = false;

            // For example, 0.6 becomes 0.8, still below 1, so Ani2 runs; the 0.05 lost during each
            // 0.5 s lock means slightly more than five taps are needed.
            jdv += 0.2f;
            if (jdv >= 1)
            {
                isOver = true;
                jdv = 1;
                g1.SetActive(false);
                g2.SetActive(false);
                g3.SetActive(false);
                g4.SetActive(false);
                g5.SetActive(true);
                nextgo.SetActive(true);
            }
            else
            {
                Ani2();
            }
        }
        else
        {

            iscan = false;
            jdv += 0.2f;
            if (jdv >= 1)
            {
                jdv = 1;
                g1.SetActive(false);
                g3.SetActive(true);
                // jdv is tweened back to 0 over 5 s, and only then are taps allowed again.
                DOTween.To(() => jdv, x => jdv = x, 0, 5).OnComplete(delegate ()
               {
                   iscan = true;

                   g3.SetActive(false);
                   g1.SetActive(true);

               });
            }
            else
            {
                Ani1();
            }

        }
        UpdateSliderShow();
        

    }

    void UpdateSliderShow()
    {
        sl.value = jdv;
    }


    void Ani1()
    {
        g1.SetActive(false);
        g2.SetActive(true);

        // timer is an invisible object, moved only to wait 0.5 s before taps are taken again.
        timer.transform.DOLocalMoveX(1, 0.5f).OnComplete(delegate ()
       {
           g2.SetActive(false);
           g1.SetActive(true);
           iscan = true;

       });

    }

    void Ani2()
    {
        g1.SetActive(false);
        g4.SetActive(false);
        g2.SetActive(true);

        timer.transform.DOLocalMoveX(1, 0.5f).OnComplete(delegate ()
        {
            g2.SetActive(false);
            g4.SetActive(true);
            iscan = true;

        });

    }



    // Update is called once per frame
    void Update()
    {
        UpdateSliderShow();

        if (!isOver)
        {
            if (jdv > 0)
            {
                // One tenth per second: after 2 s, jdv has dropped by 0.2, one tap's worth.
                jdv -= Time.deltaTime / 10;
                // Checked only while jdv > 0 and only once; the reset cancels any running lock or
                // drain tween.
                if (target.activeSelf && !targetAppeared)
                {
                    targetAppeared = true;
                    iscan = true;

                    // DOTween.Clear kills every tween in the game, not only this object's.
                    DOTween.Clear();
                    jdv = 0;
                    g1.SetActive(false);
                    g2.SetActive(false);
                    g3.SetActive(false);
                    g4.SetActive(true);


                }
            }
        }
    }
}
