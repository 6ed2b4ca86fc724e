/*
 * Checks single node actions. A NodeController runs the actions on its object when CheckCompletion
 * is called. Counter nodes count completions, Host.Frame steps time, and the asserts read the
 * scene state that results. At 32 frames a second, each delayed action is checked on both sides of
 * its deadline.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DemoScene;

public class NodeActionTests : GameTest
{
    [Fact]
    public void NodeRunsEachActionAfterItsOwnStartDelay()
    {
        // Both counters sit on one node, and only later gets a start delay of one second.
        Counter now = Node(), later = now.gameObject.AddComponent<Counter>();
        later.StartDelay = 1;
        now.controller.CheckCompletion();
        Assert.Equal((1, 0), (now.count, later.count));
        // 31 frames fall one frame short of a second, so the delayed counter has not run. The 32nd
        // frame fires it.
        Host.Frame(31);
        Assert.Equal(0, later.count);
        Host.Frame(1);
        Assert.Equal(1, later.count);
    }

    [Fact]
    public void SwitchAlternatesItsFollowUps()
    {
        CQONOFF sw = null;
        Counter on = null, off = null;
        // The switch and its two follow-up nodes are built inside Load's callback.
        DemoScene.Load(() =>
        {
            sw = Node("Switch").gameObject.AddComponent<CQONOFF>();
            sw.onAfterFinish = (on = Node("On")).controller;
            sw.offAfterFinish = (off = Node("Off")).controller;
        });
        NodeController node = sw.GetComponent<NodeController>();
        node.CheckCompletion();
        Assert.Equal((1, 0), (on.count, off.count));
        node.CheckCompletion();
        node.CheckCompletion();
        // Completions alternate on, off, on, so after three completions on has counted 2 and off
        // 1.
        Assert.Equal((2, 1), (on.count, off.count));
        Assert.True(sw.FinishActing);
    }

    [Fact]
    public void TimerFiresItsFollowUpAfterItsTime()
    {
        Counter node = Node(), after = Node("After");
        CqTimeAction timer = node.gameObject.AddComponent<CqTimeAction>();
        (timer.time, timer.ActionAfterFinish) = (1, after.controller);
        // Completing the node starts the timer. Its follow-up completes only after the one-second
        // time, that is after 32 frames.
        node.controller.CheckCompletion();
        Host.Frame(31);
        Assert.Equal(0, after.count);
        Host.Frame();
        Assert.Equal(1, after.count);
    }

    [Fact]
    public void SetPositionSetsTheTargetsLocalPosition()
    {
        // Fill gives the action a new target transform. Putting its parent at x 5 shows that pos
        // is applied as a local position, so the world x becomes 5 + 1 = 6.
        CQSetPos set = Fill(Make<CQSetPos>());
        set.target.parent = new GameObject("Parent").transform;
        set.target.parent.localPosition = new Vector3(5, 0, 0);
        set.pos = new Vector3(1, 2, 0);
        set.OnComplete();
        Assert.Equal((new Vector3(1, 2, 0), 6f), (set.target.localPosition, set.target.position.x));
    }

    [Fact]
    public void AnimationActionsStopPlayAndTrigger()
    {
        // Fill supplies the Animator. With on false the action sets its speed to 0, and with on
        // true it sets it to 1.
        CQPlayStopAni stop = Fill(Make<CQPlayStopAni>());
        stop.OnComplete();
        Assert.Equal(0, stop.ani.speed);
        stop.on = true;
        stop.OnComplete();
        Assert.Equal(1, stop.ani.speed);
        CQplayTriAni trigger = Fill(Make<CQplayTriAni>());
        trigger.triname = "Jump";
        trigger.OnComplete();
        // The trigger action is checked through GetBool on triname.
        Assert.True(trigger.ani.GetBool("Jump"));
    }

    [Fact]
    public void PlaySoundPlaysItsClip()
    {
        // Fill supplies the clip ac, and the action plays it on an AudioSource of its own object.
        CQPlayAudioClip play = Fill(Make<CQPlayAudioClip>());
        play.OnComplete();
        AudioSource source = play.GetComponent<AudioSource>();
        Assert.Equal((play.ac, true), (source.clip, source.isPlaying));
    }

    [Fact]
    public void ScreenShakeMovesTheSceneCameraAndReturnsIt()
    {
        // The shake needs the loaded scene's SceneCamera. The camera leaves its rest position (0,
        // 0, -10) within 5 frames and is back on it after 65 frames.
        Load();
        Make<LunexScreenVibrate>().OnComplete();
        Transform camera = GameObject.Find("SceneCanvas/SceneCamera").transform;
        Host.Frame(5);
        Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
        Host.Frame(60);
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
    }

    [Fact]
    public void ActivationAppliesItsListsInOrderAndGengGaiUIShowsTheButtonUntilLevel24IsCleared()
    {
        GameObject gag = null, extra = null, button = null, door = null;
        // The setup gives the game panel eight buttons under child 4, with the last one hidden and
        // holding ActivationAction. Under the level root it adds two GengGaiUI objects: Gag,
        // holding an inactive Door, and Extra.
        Load(() =>
        {
            Transform gamePanel = GameObject.Find("UICanvas").transform.GetChild(1).GetChild(1);
            for (int i = 0; i < 3; i++) Child(gamePanel.gameObject, "Part" + i);
            for (int i = 0; i < 8; i++) button = Child(gamePanel.GetChild(4).gameObject, "Button" + i);
            button.AddComponent<ActivationAction>();
            button.SetActive(false);
            GameObject level = GameObject.Find("SceneCanvas").transform.GetChild(1).gameObject;
            gag = Child(level, "Gag", typeof(GengGaiUI));
            Child(gag, "A");
            GameObject b = Child(gag, "B");
            Child(b, "C");
            door = Child(Child(b, "D"), "Door", typeof(Enables));
            door.SetActive(false);
            extra = Child(level, "Extra", typeof(GengGaiUI));
        });
        // The button is active after Load even though the setup hid it.
        Assert.True(button.activeSelf);
        button.GetComponent<ActivationAction>().OnComplete();
        // Door was enabled once (count 1) and ends up inactive, like the button, so the later list
        // undoes the earlier one.
        Assert.Equal((1, false, false), (door.GetComponent<Enables>().count, door.activeSelf, button.activeSelf));
        CQ.SaveGameDic("level24Cleared", 1);
        Object.Destroy(extra);
        // With level24Cleared set, destroying one GengGaiUI hides the button. With it reset,
        // destroying the other shows the button again.
        Assert.False(button.activeSelf);
        CQ.SaveGameDic("level24Cleared", 0);
        Object.Destroy(gag);
        Assert.True(button.activeSelf);
    }
}
