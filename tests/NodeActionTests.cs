using UnityEngine;
using Xunit;

public class NodeActionTests : GameTest
{
    [Fact]
    public void NodeRunsEachActionAfterItsOwnStartDelay()
    {
        Counter now = Node(), later = now.gameObject.AddComponent<Counter>();
        later.StartDelay = 1;
        now.GetComponent<NodeController>().CheckCompletion();
        Assert.Equal((1, 0), (now.count, later.count));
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
        DemoScene.Load(() =>
        {
            sw = Node("Switch").gameObject.AddComponent<CQONOFF>();
            sw.onAfterFinish = (on = Node("On")).GetComponent<NodeController>();
            sw.offAfterFinish = (off = Node("Off")).GetComponent<NodeController>();
        });
        NodeController node = sw.GetComponent<NodeController>();
        node.CheckCompletion();
        Assert.Equal((1, 0), (on.count, off.count));
        node.CheckCompletion();
        node.CheckCompletion();
        Assert.Equal((2, 1), (on.count, off.count));
        Assert.True(sw.FinishActing);
    }
}
