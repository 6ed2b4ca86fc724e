/*
 * Pages through the children of this transform, one shown at a time, by swipe or by MoveAction,
 * and keeps a page indicator and two arrows in step. Start subscribes a per-frame press check
 * through UniRx; each press starts a drag stream that moves the current page with the pointer and
 * a one-shot release stream that either turns the page or snaps it back. Left and Right run the
 * tweened page change and report whether it happened, and IndexGameObjectValueChange redraws the
 * indicator from that result. On enable, the pager moves at most one page toward the page holding
 * the current level.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using UniRx;

public class PageHuaDong : MonoBehaviour
{
    /// <summary>
    /// Index of the shown child of this transform; Left raises it and Right lowers it.
    /// </summary>
    public int nowPage;

    /// <summary>
    /// Minimum pointer travel, in screen pixels, for a release to count as a swipe.
    /// </summary>
    public float l;

    /// <summary>
    /// 这个属性针对的是第四个Tips游戏轮流
    /// </summary>
    public Transform IndexGameObject;

    public IndexGameObjectType indexGameObjectType;

    /// <summary>
    /// Page count; Left stops at pageSize - 1.
    /// </summary>
    public int pageSize;

    public GameObject LeftArrow;

    public GameObject RightArrow;

    public GameObject SetPanel;

    public GameObject AboutPanel;

    public GameObject StartPanel;

    public GameObject EndPanel;

    public GameObject ItemPanel;

    public Camera UICamera;

    [Zenject.Inject]
    private GameLanguageManager _glm = null;
    [Zenject.Inject]
    private LevelManager _lm = null;

    /// <summary>
    /// 刷新
    /// </summary>
    private void OnEnable()
    {
        if (_lm.nowlevel != 0)
        {
            // Five levels per page: level 7 gives (7 - 1) / 5 = 1.
            int levelPage = (_lm.nowlevel - 1) / 5;
            Debug.Log("now page : " + nowPage);

            int pageDifference = levelPage - nowPage;
            // Only a one-page gap is closed: from page 2 with level 7 the difference is -1, so
            // Right goes back one page, while a larger gap changes nothing.
            if (pageDifference == -1)
            {
                Right();
            }
            else if (pageDifference == 1)
            {
                Left();
            }
        }

        // Passes true, so a Spot indicator moves without the failure shake.
        IndexGameObjectValueChange(true);
    }


    /// <summary>
    /// 开播
    /// </summary>
    void Start()
    {
        // A press counts only when no overlay panel is open, sibling 1 under this object's parent
        // is hidden and the grandparent is shown.
        Observable.EveryUpdate().Where(_ => !EndPanel.activeSelf && !ItemPanel.activeSelf && !SetPanel.activeSelf && !AboutPanel.activeSelf && !transform.parent.GetChild(1).gameObject.activeSelf && transform.parent.parent.gameObject.activeSelf && Input.GetMouseButtonDown(0))
            .Subscribe(n =>
            {
                Vector2 pressPosition = Input.mousePosition;
                float pressTime = Time.time;

                // Pointer x in world space, used for the drag delta; the swipe test on release
                // uses screen pixels instead.
                float lastX = UICamera.ScreenToWorldPoint(Input.mousePosition).x;
                // Only images that take raycasts now are stored, so the release restores exactly
                // these.
                Image[] raycastTargets = Array.FindAll(transform.GetComponentsInChildren<Image>(), i => i.raycastTarget);

                // Unlike the press check, the drag also stops while StartPanel is open.
                var drag = Observable.EveryUpdate().Where(_ => !Input.GetMouseButtonUp(0) && !EndPanel.activeSelf && !ItemPanel.activeSelf && !SetPanel.activeSelf && !AboutPanel.activeSelf && !StartPanel.activeSelf && !transform.parent.GetChild(1).gameObject.activeSelf && transform.parent.parent.gameObject.activeSelf)
                    .Subscribe(__ =>
                    {
                        //移动
                        if (lastX != UICamera.ScreenToWorldPoint(Input.mousePosition).x)
                        {
                            // Moves the page by the world x change since the last frame and keeps
                            // its y.
                            transform.GetChild(nowPage).position = new Vector2(transform.GetChild(nowPage).position.x + UICamera.ScreenToWorldPoint(Input.mousePosition).x - lastX, transform.GetChild(nowPage).position.y);
                            lastX = UICamera.ScreenToWorldPoint(Input.mousePosition).x;

                            // Dragged pages stop taking raycasts until the release, so the release
                            // does not click a button under the finger.
                            foreach (var item in transform.GetComponentsInChildren<Image>())
                            {
                                item.raycastTarget = false;
                            }
                        }
                    });

                // Take(1) makes this fire once, on the first release frame.
                Observable.EveryUpdate().Where(_ => Input.GetMouseButtonUp(0)).Take(1).Subscribe(m =>
                {
                    drag.Dispose();

                    // A swipe needs both distance and speed: with l = 100, a release 200 px left
                    // of the press after 0.3 s calls MoveAction(false), while a slow or short move
                    // snaps the page instead.
                    if (Vector2.Distance(pressPosition, Input.mousePosition) > l && Time.time - pressTime < 0.5f)
                    {
                        // Releasing to the right of the press goes to Right, the previous page.
                        if (Input.mousePosition.x > pressPosition.x)
                        {
                            MoveAction(true);
                        }
                        else
                        {
                            MoveAction(false);
                        }
                    }
                    else
                    {
                        transform.GetChild(nowPage).DOLocalMoveX(-transform.GetChild(nowPage).position.x, 0);
                    }

                    //清除当前射线判定
                    transform.GetChild(nowPage).gameObject.SetActive(false);
                    transform.GetChild(nowPage).gameObject.SetActive(true);
                    // If the pointer never moved, nothing was disabled and this changes nothing.
                    foreach (var item in raycastTargets)
                    {
                        item.raycastTarget = true;
                    }
                });
            }).AddTo(this);
    }

    /// <summary>
    /// 左右移动
    /// </summary>
    /// <param name="moveDirection">true为右移动;false为左移动</param>
    public void MoveAction(bool moveDirection)
    {
        // MoveAction(true) calls Right and so lowers nowPage; the bool result goes to the
        // indicator.
        if (moveDirection)
        {
            IndexGameObjectValueChange(Right());
        }
        else
        {
            IndexGameObjectValueChange(Left());
        }
    }
    /// <summary>
    /// Spot类型的冬冬动作
    /// </summary>
    /// <param name="isMoveSucceed">传入一个表示是否滑动成功的boll</param>
    private void SpotIndexMoveAction(bool isMoveSucceed)
    {
        // Child 3 of IndexGameObject moves to the child at nowPage; on failure nowPage is
        // unchanged, so the marker stays in place and only shakes.
        IndexGameObject.GetChild(3).DOMove(IndexGameObject.GetChild(nowPage).position, 0.3f);
        if (!isMoveSucceed)
        {
            IndexGameObject.GetChild(3).DOShakePosition(0.3f, 2, 20, 90, false, true);
        }
    }
    /// <summary>
    /// Text类型的动作
    /// </summary>
    private void TextIndexMoveAction()
    {
        // A language not listed leaves the text as it is.
        switch (_glm.CurrentLanguage)
        {
            case GameLanguageManager.SupportedLanguage.Chinese:
                ChineseLanguagePages();
                break;
            case GameLanguageManager.SupportedLanguage.English:
                EnglishLanguagePages();
                break;
            case GameLanguageManager.SupportedLanguage.Japanese:
                JapaneseLanguagePages();
                break;
        }
    }

    /// <summary>
    /// 中文版的分页
    /// </summary>
    private void ChineseLanguagePages()
    {
        // Ten numerals, so the Chinese and Japanese labels cover pages 0–9 and a higher nowPage
        // throws.
        string[] regularNumber = { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
        IndexGameObject.GetChild(0).GetComponent<Text>().text = "第" + regularNumber[nowPage] + "页";
    }
    /// <summary>
    /// 英文版的分页
    /// </summary>
    private void EnglishLanguagePages()
    {
        // Counts from 1: nowPage 0 shows Page 1.
        IndexGameObject.GetChild(0).GetComponent<Text>().text = "Page " + (nowPage + 1);
    }
    /// <summary>
    /// 日文版的分页
    /// </summary>
    private void JapaneseLanguagePages()
    {
        string[] regularNumber = { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
        IndexGameObject.GetChild(0).GetComponent<Text>().text = "その" + regularNumber[nowPage];
    }



    //着个方法会返回一个bool代表是否滑动成功
    private bool Left()
    {
        // Going forward, the old page slides to -640 and fades out while the new one is made
        // invisible, placed at 640, then slid to 0 and faded in, all over 0.3 s.
        if (nowPage < pageSize - 1)
        {
            transform.GetChild(nowPage).DOLocalMoveX(-640, 0.3f);
            transform.GetChild(nowPage).GetComponent<CanvasGroup>().DOFade(0, 0.3f);
            nowPage++;
            // The old page is only faded, not deactivated.
            transform.GetChild(nowPage).gameObject.SetActive(true);
            //显示的Image设置为透明
            transform.GetChild(nowPage).GetComponent<CanvasGroup>().DOFade(0, 0);

            transform.GetChild(nowPage).DOLocalMoveX(640, 0);
            transform.GetChild(nowPage).DOLocalMoveX(0, 0.3f);
            transform.GetChild(nowPage).GetComponent<CanvasGroup>().DOFade(1, 0.3f);
            //切换到下一个页面

            return true;
        }
        else
        {
            // At the last page the drag offset is reset with no tween and false is returned.
            transform.GetChild(nowPage).DOLocalMoveX(-transform.GetChild(nowPage).position.x, 0);
            return false;
        }

    }
    /// <summary>
    /// 着个方法会返回一个bool代表是否滑动成功
    /// </summary>
    /// <returns></returns>
    private bool Right()
    {
        if (nowPage > 0)
        {
            // Mirrors Left: the old page leaves toward 640 and the previous one comes in from
            // -640.
            transform.GetChild(nowPage).DOLocalMoveX(640, 0.3f);
            transform.GetChild(nowPage).GetComponent<CanvasGroup>().DOFade(0, 0.3f);
            //切换到下一个页面
            nowPage--;
            transform.GetChild(nowPage).gameObject.SetActive(true);
            //显示的Image设置为透明
            transform.GetChild(nowPage).GetComponent<CanvasGroup>().DOFade(0, 0);

            transform.GetChild(nowPage).DOLocalMoveX(-640, 0);
            transform.GetChild(nowPage).DOLocalMoveX(0, 0.3f);
            transform.GetChild(nowPage).GetComponent<CanvasGroup>().DOFade(1, 0.3f);
            return true;
        }
        else
        {
            transform.GetChild(nowPage).DOLocalMoveX(-transform.GetChild(nowPage).position.x, 0);
            return false;
        }
    }

    private void IndexGameObjectValueChange(bool isMoveSucceed)
    {
        switch (indexGameObjectType)
        {
            case IndexGameObjectType.Spot:
                SpotIndexMoveAction(isMoveSucceed);
                break;
            case IndexGameObjectType.Text:

                TextIndexMoveAction();

                break;
        }

        // With pageSize 1 the first branch wins: the left arrow is hidden and the right arrow is
        // shown.
        if (nowPage == 0)
        {
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
        }
        else if (nowPage == pageSize - 1)
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(false);
        }
        else
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(true);
        }
    }

    /// <summary>
    /// None updates neither indicator, though the arrows still update.
    /// </summary>
    public enum IndexGameObjectType { None = 0, Spot, Text }
}
