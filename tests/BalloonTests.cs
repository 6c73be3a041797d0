using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BalloonTests
{
    static string Shows(string name) { return Run.Get<Text>(name).text; }

    [Fact]
    public void B1_BalloonsScoreBombPopsAllTimeAddsPauseStopsAndTheBestIsKept()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Run.Start(5, data);
        Assert.Contains("\"s1\":\"ChallengeClick\"", Run.Do("wait 0.1", "click GameBtn", "wait 0.1"));
        Assert.Equal("", Shows("NumText"));
        Assert.True(Run.IsActive("DownTime"));
        Assert.False(Run.IsActive("ItemBalloon"));

        // After the countdown the first wave rises; a tapped balloon scores.
        Run.Do("wait 3.5", "click ItemBalloon", "wait 0.1");
        Assert.Equal("1", Shows("NumText"));
        Assert.False(Run.IsActive("DownTime"));

        // Home pauses the clock and the items until continue.
        string clock = Shows("TimeText"), item = Run.Shown("ItemBalloon#2");
        Run.Do("click HomeBtn", "wait 2");
        Assert.True(Run.IsActive("Dialog"));
        Assert.Equal(clock, Shows("TimeText"));
        Assert.Equal(item, Run.Shown("ItemBalloon#2"));
        Run.Do("click ContinueBtn", "wait 5");
        Assert.False(Run.IsActive("Dialog"));
        Assert.Equal("0:54", Shows("TimeText"));

        // The time item adds 5 s; the bomb pops every item, scoring each balloon.
        Assert.Contains("sound game/item_03", Run.Do("click ItemTime", "wait 1"));
        Assert.Equal("0:58", Shows("TimeText"));
        int balloons = Run.Get<Transform>("Items").childCount - 1;
        Assert.Contains("sound game/item_02", Run.Do("click ItemBomb"));
        Assert.Equal((1 + balloons).ToString(), Shows("NumText"));
        Assert.False(Run.IsActive("Image"));
        Run.Do("wait 1.1");
        Assert.False(Run.IsActive("ItemBomb"));
        Assert.False(Run.IsActive("Effect"));

        // At 0 the end panel counts up to the score, plays the record and then keeps it.
        string end = "";
        for (int frame = 0; frame < 1800 && !Run.IsActive("BalloonEndPanel"); frame++) end += Run.Do("wait 0.034");
        Assert.Contains("\"s1\":\"ChallengeEnd\"", end);
        Assert.Equal("0", Shows("Num2Text"));
        Run.Do("wait 0.5");
        Assert.Equal("13", Shows("Num1Text"));
        Assert.Contains("anim=animation", Run.Shown("Record"));
        Assert.False(Run.IsActive("EndHomeBtn"));
        Run.Do("wait 1");
        Assert.Equal("13", Shows("Num2Text"));
        Run.Do("click EndHomeBtn", "wait 0.1");
        Assert.True(Run.IsActive("MainPanel"));

        // A second run with the same data, no balloon popped: the best stays and home is offered.
        Run.Start(5, data);
        end = Run.Do("wait 0.1", "click GameBtn", "wait 64");
        Assert.DoesNotContain("sound game/record", end);
        Assert.Equal("13", Shows("Num2Text"));
        Assert.True(Run.IsActive("EndHomeBtn"));
    }
}
