/*
 * Checks the level flow of the demo scene that Load builds: service bindings, the level select
 * page, loading and advancing levels, winning, and the win-or-die panel with its ads. Most tests
 * call Load, sometimes with a setup callback that edits the scene or assets. They then drive the
 * scene through its hierarchy, button clicks and Host.Frame. Results are read from saved game data
 * and from the log that GameTest captures. Panels and levels are found by child index, so these
 * tests depend on the order in which the demo scene creates its canvases and panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Xunit;
using static DemoScene;

public class LevelTests : GameTest
{
    /// <summary>
    /// Child 1 of UICanvas holds the panels. The tests use its child 0 as the level select page and
    /// its child 1 as the game panel.
    /// </summary>
    static Transform Panels => GameObject.Find("UICanvas").transform.GetChild(1);
    /// <summary>
    /// The tests toggle WinOrDie, under the game panel, directly, since showing it is what the
    /// win-or-die panel and the level analytics react to.
    /// </summary>
    static GameObject WinOrDie => Panels.GetChild(1).Find("WinOrDie").gameObject;
    /// <summary>
    /// Loaded level clones go under child 1 of SceneCanvas, so its child 0 is the current level.
    /// </summary>
    static Transform LevelRoot => GameObject.Find("SceneCanvas").transform.GetChild(1);

    [Fact]
    public void StartInjectsSingleServicesAndLevelManagerHoldsTheLevelAssets()
    {
        DiContainer container = Load();
        foreach (Type t in new[] { typeof(LevelManager), typeof(GameSceneManager), typeof(GameLanguageManager), typeof(MessageManager), typeof(SQLHandler), typeof(ADManager), typeof(TalkingDataController) })
        {
            // Two resolves giving the same instance means each service is bound as a single.
            Assert.Same(container.Resolve(t), container.Resolve(t));
        }
        var lm = container.Resolve<LevelManager>();
        // No Data/Levels/2 asset exists unless a test adds one, so asking for level 2 throws
        // KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => lm.LoadLevel(2));
        lm.LoadLevel(1);
        Assert.Equal(1, Count("[event] 玩家进入关卡1"));
    }

    [Fact]
    public void LevelPageShowsItsStarsTitleAndStartLevel()
    {
        Load();
        var page = Panels.GetChild(0).GetComponent<SelectPageManager>();
        // With starislock21 saved, page 8 lights only the second star icon under Stars4, per the
        // assert two lines down.
        CQ.SaveGameDic("starislock21", 1);
        page.InitSelectPage(8);
        // For level 8, children 0 to 2 are hidden and child 7 shows. For level 25, all four are
        // hidden.
        Assert.Equal(new[] { false, false, false, true }, new[] { 0, 1, 2, 7 }.Select(i => On(page.transform.GetChild(i))));
        Assert.Equal(new[] { false, true, false, false }, new[] { 0, 1, 2, 3 }.Select(i => On(page.transform.Find("Stars4").GetChild(i).GetChild(0))));
        Assert.Equal("第 8 关", TextOf(page.transform.GetChild(6)));
        // The start button at child 3 carries the chosen level id into its LoadLevelSceneAction.
        Assert.Equal(8, page.transform.GetChild(3).GetComponent<LoadLevelSceneAction>().levelId);
        page.InitSelectPage(25);
        Assert.DoesNotContain(new[] { 0, 1, 2, 7 }, i => On(page.transform.GetChild(i)));
        Assert.True(On(page));
    }

    [Fact]
    public void StartButtonAndNextLevelShowTheLevelAndGamePanel()
    {
        DiContainer container = Load(() =>
        {
            // Level2 is made a sibling of Level1's prefab and registered as Data/Levels/2, so
            // NextLevel has an asset to load.
            GameObject level2 = Child(Resources.Load<SceneInfo>("Data/Levels/1").prefab.transform.parent.gameObject, "Level2");
            Host.AddAsset("Data/Levels/2", new SceneInfo { Level = 2, prefab = level2 });
        });
        Panels.GetChild(0).GetComponent<SelectPageManager>().InitSelectPage(1);
        // Clicking start loads a Level1 clone and swaps the select page for the game panel.
        Panels.GetChild(0).GetChild(3).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Level1(Clone)", LevelRoot.GetChild(0).name);
        Assert.False(On(Panels.GetChild(0)));
        Assert.True(On(Panels.GetChild(1)));
        container.Resolve<LevelManager>().NextLevel();
        Assert.Equal("Level2(Clone)", LevelRoot.GetChild(0).name);
        // NextLevel replaces the current clone instead of adding one, and raises nowlevel from 1
        // to 2.
        Assert.Equal(1, LevelRoot.childCount);
        Assert.Equal(2, container.Resolve<LevelManager>().nowlevel);
    }

    [Fact]
    public void LevelAnalyticsCountTimeUntilWinOrDieShows()
    {
        // With InitTeachLevelDataManager on the prefab, level 1 also logs the tutorial entry
        // event.
        DiContainer container = Load(() => Resources.Load<SceneInfo>("Data/Levels/1").prefab.AddComponent<InitTeachLevelDataManager>());
        container.Resolve<LevelManager>().LoadLevel(1);
        Assert.Equal((1, 1, 2), (Count("[event] 玩家进入关卡1"), Count("[event] 玩家进入关卡教程关卡"), Count("[ad] banner shown")));
        // After 32 frames no play-time event has been logged yet. Showing WinOrDie then logs the
        // play time as 1.0, so 32 frames count as one second.
        Host.Frame(32);
        Assert.Equal(0, Count("游戏时间"));
        WinOrDie.SetActive(true);
        Host.Frame();
        Assert.Equal((2, 2), (Count("[event] 关卡1游戏时间 游戏时间=1.0"), Count("[ad] banner hidden")));
    }

    [Fact]
    public void UnlockAllLevelsRefreshesTheSelectRoot()
    {
        UnLockAllLevel unlock = Make<UnLockAllLevel>();
        unlock.SelectRoot = Make<Enables>().gameObject;
        // Make already enabled the Enables object once (count 1). The refresh of SelectRoot
        // enables it again, giving 2.
        unlock.OnLockAllLevel();
        Assert.Equal(24, CQ.LoadGameData("nowlockLevel"));
        Assert.Equal(2, unlock.SelectRoot.GetComponent<Enables>().count);
    }

    (CQWin, LevelManager) Win(int level)
    {
        // Loads level 1 and then overrides nowlevel, so the Win node of the clone acts as if the
        // given level were being cleared.
        LevelManager lm = Load().Resolve<LevelManager>();
        lm.LoadLevel(1);
        lm.nowlevel = level;
        return (LevelRoot.GetChild(0).Find("Win").GetComponent<CQWin>(), lm);
    }

    [Fact]
    public void WinSavesShowsTheEndingAndWaitsWhileDeathOrWinIsHandled()
    {
        CQWin win = Win(1).Item1;
        // While duseDieOrWin is set, completing the Win node saves nothing and shows no panel.
        // Clearing the flag lets the next frame carry out the win.
        BagCon.instance.duseDieOrWin = true;
        win.GetComponent<NodeController>().CheckCompletion();
        Host.Frame();
        Assert.False(CQ.checkKeyExist("endislock0") || WinOrDie.activeSelf);
        BagCon.instance.duseDieOrWin = false;
        Host.Frame();
        Assert.Equal("win", GameObject.Find("Game").GetComponent<AudioSource>().clip.name);
        // Clearing level 1 saves ending 0, star 0 and the cleared flag, raises nowlockLevel to 3,
        // and marks levels 2 to 4 as new.
        Assert.Equal(new[] { 1, 1, 1, 3, 1, 1, 1 }, new[] { "endislock0", "starislock0", "level1Cleared", "nowlockLevel", "LevelNewCheck2", "LevelNewCheck3", "LevelNewCheck4" }.Select(k => CQ.LoadGameData(k)));
        Assert.False(BagCon.instance.panel.activeSelf);
        Assert.True(WinOrDie.activeSelf);
        Assert.Equal("End0", WinOrDie.transform.GetChild(0).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void WinUnlocksOneMoreLevelOnFirstClearAndLevel24OnlyWithAllStars()
    {
        var (win, lm) = Win(5);
        // Star index 66 lies past the 66 star keys 0 to 65 saved below, so this clear sets no real
        // star.
        win.starIndex = 66;
        CQ.SaveGameDic("nowlockLevel", 5);
        win.OnComplete();
        // A second OnComplete at level 5 does not raise nowlockLevel again: it goes from 5 to 6
        // only once.
        win.OnComplete();
        Assert.Equal((6, 1), (CQ.LoadGameData("nowlockLevel"), CQ.LoadGameData("LevelNewCheck7")));
        CQ.SaveGameDic("nowlockLevel", 23);
        // Every star except 30 is unlocked, so clearing level 23 leaves nowlockLevel at 23.
        // Clearing level 22 with starIndex 30 then fills the last star and unlocks 24.
        for (int i = 0; i < 66; i++) CQ.SaveGameDic("starislock" + i, i == 30 ? 0 : 1);
        lm.nowlevel = 23;
        win.OnComplete();
        Assert.Equal(23, CQ.LoadGameData("nowlockLevel"));
        lm.nowlevel = 22;
        win.starIndex = 30;
        win.OnComplete();
        Assert.Equal((24, 1), (CQ.LoadGameData("nowlockLevel"), CQ.LoadGameData("LevelNewCheck25")));
    }

    [Fact]
    public void ForceWinShowsWinOrDieAndUnlocksEverything()
    {
        ForceWinScript force = null;
        Load(() => force = Make<ForceWinScript>());
        // WinGame shows WinOrDie and sets nowlockLevel to 25, one past the 24 set by
        // UnLockAllLevel.
        force.WinGame();
        Assert.True(WinOrDie.activeSelf);
        Assert.Equal(25, CQ.LoadGameData("nowlockLevel"));
    }

    [Fact]
    public void WinOrDiePanelThrottlesInterstitialsAndOffersTipsOnlyWithAnAsset()
    {
        LevelManager lm = Load().Resolve<LevelManager>();
        lm.nowlevel = 2;
        Panels.GetChild(1).gameObject.SetActive(true);
        WinOrDie.SetActive(true);
        WinOrDie.SetActive(false);
        // At 32 frames a second, 179 seconds after the first showing, a second showing still
        // counts one interstitial. One more second makes it count two.
        Host.Frame(179 * 32);
        WinOrDie.SetActive(true);
        Assert.Equal(1, Count("[ad] interstitial shown"));
        // For level 2 the LookAD button stays hidden, as no tip asset exists for that level.
        Assert.False(On(WinOrDie.transform.Find("LookAD")));
        WinOrDie.SetActive(false);
        Host.Frame(32);
        WinOrDie.SetActive(true);
        Assert.Equal(2, Count("[ad] interstitial shown"));
        Host.Frame(180 * 32);
        lm.nowlevel = 1;
        WinOrDie.SetActive(false);
        WinOrDie.SetActive(true);
        // With nowlevel 1, no further interstitial is counted even after another 180 seconds, and
        // LookAD shows, since Tips/1 exists.
        Assert.Equal(2, Count("[ad] interstitial shown"));
        Assert.True(On(WinOrDie.transform.Find("LookAD")));
        WinOrDie.GetComponent<CQWinOrDiePanel>().OnLookADButtonClicked();
        Assert.True(On(WinOrDie.transform.Find("TipPanel")));
    }
}
