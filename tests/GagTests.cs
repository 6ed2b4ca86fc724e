using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DemoScene;
using static GameLanguageManager.SupportedLanguage;

public class GagTests : GameTest
{
    /// <summary>
    /// An item use only counts when the selected item is itemIndex; the first counted use fires
    /// SmallAfterFinish, the second (daishiyongcishu = 2) fires ActionAfterFinish.
    /// </summary>
    [Fact]
    public void UsingTheSelectedItemCountsDownItsUsesOnlyWithTheRightItemAndPage()
    {
        CQUseItem use = null;
        Load(() => use = Make<CQUseItem>("Target"));
        Counter small = Node("Small"), done = Node("Done");
        (use.itemIndex, use.daishiyongcishu, use.SmallAfterFinish, use.ActionAfterFinish) = (1, 2, small.controller, done.controller);
        BagCon bag = BagCon.instance;
        bag.items.AddRange(new[] { 0, 1 });
        // Drops the selected item onto the target and lets go, so each call is one use attempt.
        void Drop(int selected)
        {
            bag.selectItem = selected;
            use.gameObject.SendMessage("OnTriggerEnter2D", new Collider2D());
            Host.Release(new Vector2());
            Host.Frame();
        }
        // Item 0 is not itemIndex, so nothing fires and the bag keeps both items.
        Drop(0);
        Assert.Equal((0, 0, 2), (small.count, done.count, bag.items.Count));
        // The first matching use fires only the small action, clears the selection to -1 and takes
        // item 1 out of the bag.
        Drop(1);
        Assert.Equal((1, 0, -1, 0), (small.count, done.count, bag.selectItem, bag.items.Single()));
        (use.checkPage, use.usePageIndex, bag.gmc) = (true, 0, Make<GameMoveCon>("Move", false));
        Drop(1);
        Assert.Equal(0, done.count);
        use.usePageIndex = 1;
        Drop(1);
        Assert.Equal((1, 1), (small.count, done.count));
    }

    [Fact]
    public void DraggedThingFollowsTheMouseCompletesNearItsPointAndSnapsBack()
    {
        CQtuozhuangToPoint drag = null;
        Load(() => drag = Make<CQtuozhuangToPoint>("Drag"));
        Counter done = Node();
        (drag.toPoint, drag.ActionAfterFinish) = (new Vector2(2, 0), done.controller);
        Host.Frame();
        // 732 lands 1 unit from the start, short of toPoint (2, 0); 924 lands exactly on it. Only
        // the second drop completes.
        foreach (float x in new[] { 732f, 924f })
        {
            Host.Press(new Vector2(540, 960), drag.gameObject);
            Host.Frame();
            Host.Move(new Vector2(x, 1056));
            Host.Frame();
            // For example, (924 - 540) * 10 / 1920 = 2.
            Assert.Equal((x - 540) * 10 / 1920, drag.transform.position.x, 0.001f);
            Host.Release(new Vector2(x, 1056), drag.gameObject);
            // Both drops put the thing back at its local origin, whether or not they completed.
            Assert.Equal(Vector3.zero, drag.transform.localPosition);
        }
        Assert.Equal(1, done.count);
    }

    [Fact]
    public void DrawnTrailFollowsTheMouseOnlyWhileItsTargetIsActive()
    {
        CQLineRender draw = null;
        Load(() =>
        {
            draw = Fill(Make<CQLineRender>("Draw"));
            draw.targetisSelf.SetActive(false);
        });
        Counter done = Node();
        (draw.toPoint, draw.ActionAfterFinish) = (new Vector2(2, 0), done.controller);
        Host.Frame();
        // With the target inactive this press must leave the line hidden.
        Host.Press(new Vector2(540, 960), draw.gameObject);
        Assert.False(On(draw.line));
        draw.targetisSelf.SetActive(true);
        Host.Press(new Vector2(540, 960), draw.gameObject);
        Host.Move(new Vector2(924, 960));
        Host.Frame();
        Assert.Equal((true, draw.transform), (On(draw.line), draw.line.transform.parent));
        // (924 - 540) * 10 / 1920 = 2, so the line sits on toPoint.
        Assert.Equal(2, draw.line.transform.position.x, 0.001f);
        Host.Release(new Vector2(924, 960), draw.gameObject);
        // Releasing there completes once, hides the line and puts it back at its local origin.
        Assert.Equal((1, false, Vector3.zero), (done.count, On(draw.line), draw.line.transform.localPosition));
    }

    [Fact]
    public void ViewsSlideByTheScreensAspectAndCheckEachViewsNode()
    {
        GameMoveCon move = null;
        Counter[] views = null;
        Load(() =>
        {
            move = Fill(Make<GameMoveCon>("Move"));
            views = new[] { Node("View0"), Node("View1"), Node("View2") };
            move.nc = views.Select(v => v.controller).ToArray();
        });
        // The screen size has to be set before the first frame, because bjz is read then.
        Host.SetScreen(1080, 2160);
        Host.Frame();
        Assert.Equal((640f, 1), (move.bjz, views[1].count));
        move.MoveBtn(1);
        Assert.Equal(1, move.nowMoveIndex);
        // 13 frames are given for each slide to finish before the next button press.
        Host.Frame(13);
        move.MoveBtn(1);
        Host.Frame(13);
        // After two slides right the last view is reached: root at 2 * -640, right arrow hidden,
        // left arrow shown.
        Assert.Equal((2, -640f, false, true, 1), (move.nowMoveIndex, move.gameRoot.localPosition.x, move.rightBtn.activeSelf, move.leftBtn.activeSelf, views[2].count));
        Assert.Equal("click", GameObject.Find("Game").GetComponent<AudioSource>().clip.name);
        // This press is past the last view and must change nothing.
        move.MoveBtn(1);
        // With the bag's ismove cleared, the slide back is refused and the index stays 2.
        BagCon.instance.ismove = false;
        move.MoveBtn(-1);
        Host.Frame(13);
        Assert.Equal((2, 1), (move.nowMoveIndex, views[2].count));
    }

    [Fact]
    public void TwoChoiceMessageShowsItsTextsAndRunsTheChosenActionOnce()
    {
        MessageController message = null;
        MessageManager mm = Load(() => message = Fill(Make<MessageController>("Message"))).Resolve<MessageManager>();
        Host.Frame();
        Assert.Equal((message, false), (mm.CurrentTwoChoiceMessageHandler, message.IsShowing()));
        int a = 0, b = 0;
        mm.CurrentTwoChoiceMessageHandler.ShowMessage(new MessageManager.TwoChoiceMessage { Message = "Go?", ChoiceATitle = "Yes", ChoiceBTitle = "No", ChoiceAAction = () => a++, ChoiceBAction = () => b++ });
        Assert.Equal(("Go?", "Yes", "No", true, false), (message.MessageText.text, message.Button1Text.text, message.Button2Text.text, message.IsShowing(), message.IsFinish()));
        // The second click and the click on the other button come after the message has finished,
        // so neither runs an action.
        message.Button1.onClick.Invoke();
        message.Button1.onClick.Invoke();
        message.Button2.onClick.Invoke();
        Assert.Equal((1, 0, false, true), (a, b, message.IsShowing(), message.IsFinish()));
        UnityEngine.Object.Destroy(message.gameObject);
        Assert.Null(mm.CurrentTwoChoiceMessageHandler);
    }

    [Fact]
    public void LanguageChangeRefreshesTextsAndObjects()
    {
        ChangeGameLanguage change = null;
        MultiLanguageTextController text = null, tmp = null;
        MultiLanguageGameObjectController objects = null;
        var glm = Load(() =>
        {
            var hello = new MultiLanguageText { CN_Text = "你好", EN_Text = "Hello", JP_Text = "こんにちは" };
            change = Make<ChangeGameLanguage>("Change");
            text = Child(GameObject.Find("UICanvas"), "Text", typeof(Text), typeof(MultiLanguageTextController)).GetComponent<MultiLanguageTextController>();
            tmp = Child(GameObject.Find("SceneCanvas"), "Tmp", typeof(TMP_Text), typeof(MultiLanguageTextController)).GetComponent<MultiLanguageTextController>();
            text.Text = tmp.Text = hello;
            objects = Fill(Child(GameObject.Find("UICanvas"), "Objects").AddComponent<MultiLanguageGameObjectController>());
        }).Resolve<GameLanguageManager>();
        string Shown() => text.GetComponent<Text>().text + tmp.GetComponent<TMP_Text>().text + (objects.Chinese.activeSelf ? "C" : "") + (objects.English.activeSelf ? "E" : "") + (objects.Japanese.activeSelf ? "J" : "");
        Assert.Equal("你好你好C", Shown());
        change.supportedLanguage = English;
        change.ChangeGameLanguageOnClicked();
        Assert.Equal((English, "HelloHelloE"), (glm.CurrentLanguage, Shown()));
        change.supportedLanguage = Japanese;
        change.ChangeGameLanguageOnClicked();
        Assert.Equal("こんにちはこんにちはJ", Shown());
    }

    [Fact]
    public void TapFillGameDrainsResetsAndFinishes()
    {
        YwqzGame game = Fill(Make<YwqzGame>());
        foreach (GameObject go in new[] { game.g2, game.g3, game.g4, game.g5, game.target, game.nextgo }) go.SetActive(false);
        void TapUntil(Func<bool> done)
        {
            for (int i = 0; i < 20 && !done(); i++)
            {
                game.ClickBtn();
                Host.Frame(16);
            }
        }
        Host.Frame();
        // Two taps give 0.2 and show g2.
        game.ClickBtn();
        game.ClickBtn();
        Assert.Equal((0.2f, true), (game.jdv, game.g2.activeSelf));
        Host.Frame(16);
        Assert.Equal(0.15f, game.jdv, 0.001f);
        // The slider shows jdv.
        Assert.Equal(game.jdv, game.sl.value, 0.01f);
        TapUntil(() => game.g3.activeSelf);
        // Left alone long enough, jdv drains to 0, and the game falls back to g1 and hides g3.
        Host.Frame(161);
        Assert.Equal((0f, true, false), (game.jdv, game.g1.activeSelf, game.g3.activeSelf));
        game.target.SetActive(true);
        // While target is active a tap does not fill; it shows g4 instead.
        game.ClickBtn();
        Host.Frame();
        Assert.Equal((0f, true), (game.jdv, game.g4.activeSelf));
        TapUntil(() => game.isOver);
        // A full bar is kept at 1, ends the game and shows g5 and nextgo.
        Assert.Equal((1f, true, true), (game.jdv, game.g5.activeSelf, game.nextgo.activeSelf));
    }

    [Fact]
    public void ClockTurnsAndTheEighthTurnMakesItNight()
    {
        ZhiZhenRotation clock = Fill(Make<ZhiZhenRotation>("Clock", false));
        clock.Mengban.SetActive(false);
        clock.DianMen.SetActive(false);
        // The ninth enable checks that the hand stops at 800 degrees.
        for (int i = 1; i <= 9; i++)
        {
            clock.gameObject.SetActive(true);
            clock.gameObject.SetActive(false);
            Assert.Equal((Math.Min(i, 8) * 100f, i >= 8), (clock.ZhiZhen.localEulerAngles.z, clock.Mengban.activeSelf));
        }
        Assert.Equal((clock.WanShang_TianKong, false, true), (clock.TianKong.sprite, clock.MuQin.activeSelf, clock.DianMen.activeSelf));
        ChangeToNight night = Fill(Make<ChangeToNight>("Night", false));
        night.mengBan.SetActive(false);
        night.gameObject.SetActive(true);
        Assert.Equal((night.beijing_yejian, night.yun2_yejian, true), (night.beiJing.sprite, night.yun2.sprite, night.mengBan.activeSelf));
    }

    [Fact]
    public void CountersMoveTheTailFillTheBarAndCompleteOnTheSixthCount()
    {
        HouziZhangWeiBa tail = Fill(Make<HouziZhangWeiBa>("Tail", false));
        JinDuTiao bar = Fill(Make<JinDuTiao>("Bar", false));
        TongJiShuZhi counter = Fill(Make<TongJiShuZhi>("Count", false));
        bar.jd.fillAmount = 0;
        counter.endThing = Node("End").gameObject;
        foreach (GameObject go in new[] { tail.DianjiWeiBa, bar.afterthing, counter.afterthing, counter.endThing }) go.SetActive(false);
        // Every component counts on enable, so each loop pass toggles all three on and off.
        for (int i = 1; i <= 10; i++)
        {
            foreach (Component c in new Component[] { tail, bar, counter })
            {
                c.gameObject.SetActive(true);
                c.gameObject.SetActive(false);
            }
            Assert.Equal((Math.Min(i, 4) * -50f, i >= 5), (tail.WeiBa.anchoredPosition.y, tail.DianjiWeiBa.activeSelf));
            Assert.Equal(i == 10, bar.afterthing.activeSelf);
            Assert.Equal((i >= 6, i >= 6 ? 1 : 0), (counter.afterthing.activeSelf, counter.endThing.GetComponent<Counter>().count));
        }
        // The counter keeps counting past its goal of 6.
        Assert.Equal("10/6", counter.tt.text);
    }

    [Fact]
    public void RandomItemEnablesOneEntryOneTimeInThree()
    {
        // Enabling makes two draws from 0 to 2: a 0 on the first enables the entry picked by the
        // second, and any other roll enables nothing.
        for (int seed = 0; seed < 6; seed++)
        {
            CQRandomActiveGo random = Make<CQRandomActiveGo>("Random", false);
            random.gos = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
            foreach (GameObject go in random.gos) go.SetActive(false);
            // Reseeding lets the test make the same two draws first, then replays them for the
            // component.
            UnityEngine.Random.InitState(seed);
            int roll = UnityEngine.Random.Range(0, 3), pick = UnityEngine.Random.Range(0, 3);
            // Reseeding again so the component draws the same roll and pick as the test.
            UnityEngine.Random.InitState(seed);
            random.gameObject.SetActive(true);
            Assert.Equal(roll == 0 ? pick : -1, Array.FindIndex(random.gos, g => g.activeSelf));
        }
    }

    [Fact]
    public void FollowerPinAndFlyerMoveAsTheyShould()
    {
        GameObject follower = new GameObject("Follower");
        follower.SetActive(false);
        follower.AddComponent<SpriteRenderer>();
        Xiajierxiedde follow = follower.AddComponent<Xiajierxiedde>();
        follow.target = new GameObject("Target").transform;
        follow.target.localScale = new Vector3(2, 1, 1);
        follower.SetActive(true);
        SetHuangDiPosition pin = Fill(Make<SetHuangDiPosition>());
        pin.huangdi.anchoredPosition = new Vector2(3, 4);
        g6_fly fly = Make<g6_fly>();
        Host.Frame(2);
        Assert.Equal((2f, 3.12f, false), (follower.transform.localScale.x, follower.transform.localPosition.x, follower.GetComponent<SpriteRenderer>().enabled));
        Assert.Equal(new Vector2(0, 0), pin.huangdi.anchoredPosition);
        Host.Frame(30);
        Assert.Equal((true, -94f), (follower.GetComponent<SpriteRenderer>().enabled, fly.transform.localPosition.x));
        Host.Frame(10);
        Assert.Equal(-1f, fly.transform.localScale.x);
        Host.Frame(32);
        Assert.Equal(801f, fly.transform.localPosition.x);
        Host.Frame(10);
        Assert.Equal(1f, fly.transform.localScale.x);
        Host.Frame(32);
        Assert.Equal(-94f, fly.transform.localPosition.x);
    }

    [Fact]
    public void UiSetUpSetsTheHitThresholdAndFont()
    {
        SetAlphaHitTestMinimumThreshold threshold = Make<SetAlphaHitTestMinimumThreshold>();
        threshold.gameObject.AddComponent<Image>();
        threshold.AlphaHitTestMinimumThreshold = 0.5f;
        Text text = Make<Text>();
        text.gameObject.AddComponent<TextSetHHHHH>();
        Host.Frame();
        // After one frame the threshold is taken from the component, and the text gets Arial at
        // size 50.
        Assert.Equal((0.5f, "Arial", 50), (threshold.GetComponent<Image>().alphaHitTestMinimumThreshold, text.font.name, text.fontSize));
    }
}
