/*
 * Checks the menu pages, the tip and strategy panel, and the item and ending galleries. Each is
 * built by hand inside Load's setup callback, using the child layout that the managers walk by
 * index and name. Gallery builds one shared layout for ItemPanelManager and EndPanelManager
 * through dynamic fields, so both managers need the same field names. Results are read from texts,
 * active flags, saved game data and the logged events and ads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DemoScene;
using static GameLanguageManager.SupportedLanguage;

public class PanelTests : GameTest
{

    [Fact]
    public void PagesTurnBySwipeArrowsAndLevelWithLabelsInEachLanguage()
    {
        PageHuaDong pages = null;
        var container = Load(() =>
        {
            GameObject menu = new GameObject("Menu");
            pages = At(menu, "Holder/Pages").AddComponent<PageHuaDong>();
            At(menu, "Holder/Overlay").SetActive(false);
            // Two pages are built, and only the first starts active. All five panel fields share
            // one inactive object.
            for (int i = 0; i < 2; i++) At(pages.gameObject, "Page" + i, typeof(CanvasGroup), typeof(Image)).SetActive(i == 0);
            (pages.pageSize, pages.l, pages.indexGameObjectType) = (2, 100, PageHuaDong.IndexGameObjectType.Text);
            pages.IndexGameObject = At(menu, "Index/Label", typeof(Text)).transform.parent;
            (pages.LeftArrow, pages.RightArrow, pages.UICamera) = (At(menu, "Left"), At(menu, "Right"), At(menu, "UICamera", typeof(Camera)).GetComponent<Camera>());
            pages.SetPanel = pages.AboutPanel = pages.StartPanel = pages.EndPanel = pages.ItemPanel = At(menu, "Closed");
            pages.SetPanel.SetActive(false);
        });
        Text label = pages.IndexGameObject.GetChild(0).GetComponent<Text>();
        // After the first frame, page 0 shows its label and the left arrow is hidden.
        Host.Frame();
        Assert.Equal(("第一页", false), (label.text, pages.LeftArrow.activeSelf));
        // MoveAction(false) turns to the next page. On page 1, the last one, the left arrow shows
        // and the right one hides.
        pages.MoveAction(false);
        Assert.Equal((1, "第二页", true, false), (pages.nowPage, label.text, pages.LeftArrow.activeSelf, pages.RightArrow.activeSelf));
        Host.Press(new Vector2(500, 960));
        Host.Frame(10);
        Host.Move(new Vector2(800, 960));
        Host.Frame();
        // A drag of 300 pixels to the right moves the second page to x = 300 * 10 / 1920 = 1.5625.
        Assert.Equal(300 * 10f / 1920, pages.transform.GetChild(1).position.x, 0.001f);
        Host.Release(new Vector2(800, 960));
        Host.Frame();
        // Releasing after that drag turns back to page 0, shows both arrows and restores
        // raycasting on the second Image found.
        Assert.Equal((0, true, true), (pages.nowPage, pages.RightArrow.activeSelf, pages.GetComponentsInChildren<Image>()[1].raycastTarget));
        // A language change takes effect on the next move: English labels page 2, and Japanese
        // labels page 1.
        container.Resolve<GameLanguageManager>().CurrentLanguage = English;
        pages.MoveAction(false);
        Assert.Equal("Page 2", label.text);
        container.Resolve<GameLanguageManager>().CurrentLanguage = Japanese;
        pages.MoveAction(true);
        Assert.Equal("その一", label.text);
        container.Resolve<LevelManager>().nowlevel = 7;
        pages.gameObject.SetActive(false);
        pages.gameObject.SetActive(true);
        // Re-enabling the pages with nowlevel 7 opens page 1.
        Assert.Equal((1, "その二"), (pages.nowPage, label.text));
        Object.Destroy(pages.gameObject);
        // A frame after the pages are destroyed must run without throwing.
        Host.Frame();
    }

    [Fact]
    public void TipsAndStrategyUnlockByRewardVideoInOrder()
    {
        CQTipPanelManager tips = null;
        LevelManager lm = Load(() =>
        {
            GameObject panel = new GameObject("TipPanel");
            panel.SetActive(false);
            tips = panel.AddComponent<CQTipPanelManager>();
            foreach (string path in new[] { "TipNotFound", "PromptPanel", "Root/tip/Text", "Root/tip/Cover", "Root/Gap", "Root/strategy/Icon", "Root/strategy/Button/Lock", "Root/strategy/Button/Label", "StrategyPanel/Close", "StrategyPanel/Frame/tipImage", "StrategyPanel/tipText" })
            {
                // Each path gets Image, Text and MultiLanguageTextController, so every lookup the
                // tip panel makes finds its component.
                At(panel, path, typeof(Image), typeof(Text), typeof(MultiLanguageTextController));
            }
            panel.transform.Find("PromptPanel").gameObject.SetActive(false);
            (tips.root, tips.StrategyPanel) = (panel.transform.Find("Root").gameObject, panel.transform.Find("StrategyPanel").gameObject);
        }).Resolve<LevelManager>();
        lm.nowlevel = 1;
        tips.gameObject.SetActive(true);
        Transform root = tips.root.transform;
        GameObject cover = root.Find("tip/Cover").gameObject, lockIcon = root.Find("strategy/Button/Lock").gameObject;
        Text label = root.Find("strategy/Button/Label").GetComponent<Text>();
        TipInfo info = Resources.Load<TipInfo>("Tips/1");
        // Level 1 starts with the tip covered and the strategy locked. The tip text comes from
        // texts_cn[0] of Tips/1.
        Assert.Equal((true, true, "获得攻略", info.texts_cn[0]), (cover.activeSelf, lockIcon.activeSelf, label.text, TextOf(root.Find("tip/Text"))));
        tips.OnTipOrStrategyButtonClicked("Strategy");
        // Asking for the strategy before the tip is unlocked opens PromptPanel instead.
        Assert.True(On(tips.transform.Find("PromptPanel")));
        tips.OnTipOrStrategyButtonClicked("Tip");
        // Unlocking the tip removes the cover, saves Level1TipUnlock, and logs both the per-level
        // and the general tip event.
        Assert.Equal((false, 1, 1, 1), (cover.activeSelf, CQ.LoadGameData("Level1TipUnlock"), Count("[event] 查看关卡1提示"), Count("[event] 查看关卡提示")));
        tips.OnTipOrStrategyButtonClicked("Strategy");
        // After the tip, the strategy opens through one reward video, shows texts_cn[1] and saves
        // Level1StrategyUnlock.
        Assert.Equal((true, info.texts_cn[1], 1), (tips.StrategyPanel.activeSelf, TextOf(tips.StrategyPanel.transform.Find("tipText")), CQ.LoadGameData("Level1StrategyUnlock")));
        Assert.Equal((1, 1, 1), (Count("[event] 玩家观看激励视频"), Count("[event] 查看关卡1攻略"), Count("[event] 查看关卡攻略")));
        tips.gameObject.SetActive(false);
        tips.gameObject.SetActive(true);
        // Re-enabling reads the saved unlocks: the cover and the lock are gone and the button
        // label changes.
        Assert.Equal((false, false, "查看攻略"), (cover.activeSelf, lockIcon.activeSelf, label.text));
        tips.OnTipOrStrategyButtonClicked("Strategy");
        // Opening the unlocked strategy again still counts a second reward video and a second
        // strategy event.
        Assert.Equal((2, 2, true), (Count("[ad] reward video watched"), Count("[event] 查看关卡1攻略"), tips.StrategyPanel.activeSelf));
        lm.nowlevel = 2;
        tips.gameObject.SetActive(false);
        tips.gameObject.SetActive(true);
        // Level 2 has no tip asset, so TipNotFound shows and the root is hidden.
        Assert.Equal((true, false), (On(tips.transform.Find("TipNotFound")), tips.root.activeSelf));
    }

    /// <summary>
    /// A gallery as the managers walk it: slot template at root child 0 (back, picture, new badge),
    /// show and tip boxes (picture, text, -, arrow, arrow, title or ad button), a new marker; three
    /// rows, and CQ slots 0, 1, 2 mapped to pictures 1, 0, 2.
    /// </summary>
    static dynamic Gallery<T>() where T : MonoBehaviour
    {
        dynamic gallery = null;
        Load(() =>
        {
            CQ cq = GameObject.Find("Game").GetComponent<CQ>();
            // Items and endings share the same three sprites and the same map, so slot 0 shows
            // picture 1, slot 1 picture 0 and slot 2 picture 2.
            cq.items = cq.ends = new[] { new Sprite(), new Sprite(), new Sprite() };
            cq.itemSpriteIndex = cq.endSpriteIndex = new[] { 1, 0, 2 };
            GameObject panel = new GameObject("Gallery");
            panel.SetActive(false);
            gallery = panel.AddComponent<T>();
            // The table is tab-separated: a header row, then one row per slot with name,
            // description, two empty columns and hint.
            gallery.ts = new TextAsset("名称\t描述\t\t\t提示\nA\tdescA\t\t\thintA\nB\tdescB\t\t\thintB\nC\tdescC\t\t\thintC");
            // Show and Tip each get six box children, 0 to 5, and each child gets an Image child
            // holding Image and Text.
            foreach (string path in new[] { "Root/Item/Back", "Root/Item/Picture", "Root/Item/New" }.Concat(Enumerable.Range(0, 12).Select(i => (i < 6 ? "Show" : "Tip") + "/Box/" + i % 6)))
            {
                At(panel, path + "/Image", typeof(Image), typeof(Text));
            }
            (gallery.root, gallery.showRoot, gallery.tipRoot) = (panel.transform.Find("Root"), panel.transform.Find("Show"), panel.transform.Find("Tip"));
            gallery.item = panel.transform.Find("Root/Item").gameObject;
            // The slot template starts inactive. Three clones are then added beside it, which
            // makes the root child count of 4 checked later.
            gallery.item.SetActive(false);
            // The new-item checker watches the same root and toggles Mark.
            gallery.cni = At(panel, "Check").AddComponent<CQCheckNewItem>();
            (gallery.cni.root, gallery.cni.newMark) = (gallery.root, At(panel, "Mark"));
        });
        return gallery;
    }

    /// <summary>Which of back, picture and new badge slot shows, as "1" or "0" each.</summary>
    static string Slot(dynamic gallery, int slot) => string.Concat(Enumerable.Range(0, 3).Select(i => On(((Transform)gallery.root).GetChild(slot + 1).GetChild(i)) ? "1" : "0"));

    [Fact]
    public void ItemGalleryShowsSlotsDetailsArrowsAndHints()
    {
        ItemPanelManager items = Gallery<ItemPanelManager>();
        CQ.SaveGameDic("itemislock1", 1);
        CQ.SaveGameDic("itemislock2", 1);
        items.cni.newMark.SetActive(false);
        items.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal(4, items.root.childCount);
        // itemislock1 unlocks picture 1, which slot 0 shows, so slot 0 reads 111. Slot 1 holds
        // picture 0, still locked, so it reads 000. The mark shows because unseen entries remain.
        Assert.Equal(("111", "000", true), (Slot(items, 0), Slot(items, 1), items.cni.newMark.activeSelf));
        Assert.Same(CQ.instance.items[1], items.root.GetChild(1).GetChild(1).GetComponent<Image>().sprite);
        // Clicking slot 0 shows entry A's name and description, saves newItemislock1 and hides its
        // badge (110). The mark stays while picture 2 is unseen.
        items.Click(items.root.Find("0"));
        Transform box = items.showRoot.GetChild(0);
        Assert.Equal((true, "descA", "A", false), (On(items.showRoot), TextOf(box.GetChild(1)), TextOf(box.GetChild(5).GetChild(0)), On(box.GetChild(4))));
        Assert.Same(CQ.instance.items[1], box.GetChild(0).GetComponent<Image>().sprite);
        Assert.Equal((1, "110", true), (CQ.LoadGameData("newItemislock1"), Slot(items, 0), items.cni.newMark.activeSelf));
        // Moving right to slot 1, which is locked, switches to the tip box with its locked text
        // and ad button.
        items.LeftOrRightArrow(1);
        Transform tip = items.tipRoot.GetChild(0);
        Assert.Equal((false, true, "未解锁", true), (On(items.showRoot), On(items.tipRoot), TextOf(tip.GetChild(1)), On(tip.GetChild(5))));
        // The ad unlocks hint B for slot 1, saves itemTipIsUnlock1 and hides the ad button.
        items.OnLookADButtonClicked();
        Assert.Equal(("提示:\nhintB", false, 1), (TextOf(tip.GetChild(1)), On(tip.GetChild(5)), CQ.LoadGameData("itemTipIsUnlock1")));
        items.LeftOrRightArrow(1);
        // At slot 2, box child 3 hides and child 4 shows, the reverse of slot 0. Viewing slot 2
        // also clears the mark.
        Assert.Equal((false, true), (On(box.GetChild(3)), On(box.GetChild(4))));
        Assert.False(items.cni.newMark.activeSelf);
    }

    [Fact]
    public void EndingGalleryShowsSlotsDetailsArrowsAndHints()
    {
        EndPanelManager ends = Gallery<EndPanelManager>();
        CQ.SaveGameDic("endislock0", 1);
        ends.gameObject.SetActive(true);
        Host.Frame();
        // endislock0 unlocks picture 0, which slot 1 holds, so slot 1 reads 111 and slot 0 reads
        // 000.
        Assert.Equal(("000", "111"), (Slot(ends, 0), Slot(ends, 1)));
        ends.Click(ends.root.Find("1"));
        // Opening slot 1 shows entry B, saves newendislock0 and hides the mark, as no other
        // unlocked ending is unseen.
        Assert.Equal(("descB", 1, "110", false), (TextOf(ends.showRoot.GetChild(0).GetChild(1)), CQ.LoadGameData("newendislock0"), Slot(ends, 1), ends.cni.newMark.activeSelf));
        ends.LeftOrRightArrow(-1);
        Transform tip = ends.tipRoot.GetChild(0);
        // Moving left to slot 0, which is locked, shows the tip box with its ad button and box
        // child 4 hidden.
        Assert.Equal(("未解锁", true, false), (TextOf(tip.GetChild(1)), On(tip.GetChild(5)), On(tip.GetChild(4))));
        ends.OnLoockADbuttonClicked();
        // The ad unlocks hint A and saves endTipIsUnlock0.
        Assert.Equal(("提示:\nhintA", 1), (TextOf(tip.GetChild(1)), CQ.LoadGameData("endTipIsUnlock0")));
    }

    [Fact]
    public void ItemEntryUnlockShowsInTheItemGallery()
    {
        ItemPanelManager items = Gallery<ItemPanelManager>();
        Counter node = Node();
        // When its node completes, itemIndex 0 unlocks picture 0, which appears in slot 1.
        node.gameObject.AddComponent<CQONItemTuJian>().itemIndex = 0;
        node.controller.CheckCompletion();
        items.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal(("000", "111"), (Slot(items, 0), Slot(items, 1)));
    }
}
