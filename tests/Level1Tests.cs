using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Level1Tests
{
    static readonly string[] TapAll = { "click Duck(Clone)#1", "click Duck(Clone)#2", "click Duck(Clone)#3", "click Duck(Clone)#4", "click Duck(Clone)#5" };

    /// <summary>Once the shore ducks are in, drags the first onto the lowest open empty seat until none is left.</summary>
    static void FillRound(Ship ship, string seatSuffix)
    {
        Run.Wait(6);
        for (int i = 0; i < 5; i++)
        {
            DuckDrop seat = ship.duckDropList.Find(s => !s.result && !s.isIn);
            if (seat == null) return;
            Assert.Contains("sound eliminate", Run.Do("drag Duck(Clone) " + seat.name + seatSuffix));
        }
    }

    static string Bar(double size) { return "bar=" + Math.Round(size, 1); }

    [Fact]
    public void L1_DucksTappedInOrderThenFourShipsThenFinishPanel()
    {
        Run.Enter(1);
        Run.Wait(11);
        Assert.Contains("sound error", Run.Do("click Duck(Clone)#2"));
        for (int k = 1; k <= 5; k++) Assert.Contains("sound " + k, Run.Do("click Duck(Clone)#" + k));
        Run.Wait(1.2f);
        Ship ship = Run.Get<Ship>("Ship");
        for (int round = 1; round <= 4; round++)
        {
            FillRound(ship, "");
            Run.Wait(3.1f);
            Assert.Contains(Bar(round < 4 ? 0.1 * round + 0.1 : 0.5), Run.Shown("Progress"));
        }
        Assert.Equal("Fill @0,480 sprite=progress_fill", Run.Shown("Fill"));
        Assert.True(Run.IsActive("FinishPanel(Clone)"));
    }

    [Fact]
    public void L1P_BathThenDucksThenNineShipsThenMenu()
    {
        Run.Start();
        Run.Wait(0.1f); // the host's answer to the menu first
        SceneManager.LoadScene("Level1Previous");
        Run.Wait(0.6f);
        Assert.True(Run.IsActive("Bathtub") && !Run.IsActive("Water"));
        Run.Wait(1.7f);
        Assert.True(Run.IsActive("Water") && Run.IsActive("Towel") && Run.IsActive("Sponge"));
        Run.Wait(8);
        Run.Do(TapAll);
        Run.Wait(1.1f);
        for (int round = 1; round <= 9; round++)
        {
            // The template ship's seats come first, so the round's are the second of each name.
            FillRound(Run.Get<Ship>("Ship(Clone)"), "#2");
            Run.Wait(3.1f);
            if (round < 9) Assert.Contains(Bar(0.1 * round + 0.1), Run.Shown("Progress"));
        }
        Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
    }

    /// <summary>Level1's ship after the duck part, restarted on a round of the test's choosing
    /// (its ducks in place), reporting completion and duck operations to the test.</summary>
    static Ship Round(int num, List<int> haveNum, bool isBalloon, List<GameObject> completed, int[] ops)
    {
        Run.Enter(1);
        Run.Wait(11);
        Run.Do(TapAll);
        Run.Wait(7.2f);
        Ship ship = Run.Get<Ship>("Ship");
        ship.OnComplete = completed.Add;
        ship.OnDuckOperation = () => ops[0]++;
        ship.SetInfo(num, haveNum, isBalloon);
        Run.Wait(6);
        return ship;
    }

    static bool Fills(string drag) { return Run.Do(drag).Contains("sound eliminate"); }

    [Fact]
    public void Ship_BalloonSeatsTakeOnlyTheirOwnDuck()
    {
        var completed = new List<GameObject>();
        Ship ship = Round(1, new List<int>(), true, completed, new int[1]);
        // Duck 1 on seat 2: refused with the error sound, and the duck goes back to its place.
        string wrong = Run.Do("drag Duck(Clone) Seat2", "wait 2.1");
        Assert.DoesNotContain("eliminate", wrong);
        Assert.Contains("sound error", wrong);
        Assert.Equal("Duck(Clone) @-500,-400 sprite=duck [button]", Run.Shown("Duck(Clone)"));
        Assert.False(Fills("drag Duck(Clone)#2 Seat3")); // past the round's two seats: closed
        string right = Run.Do("drag Duck(Clone)#2 Seat2");
        Assert.True(right.Contains("sound eliminate") && !right.Contains("error"));
        Assert.True(ship.duckDropList[1].balloonImg.activeSelf);
        Assert.True(Fills("drag Duck(Clone) Seat1"));
        Run.Wait(3.1f);
        Assert.Equal(new[] { ship.gameObject }, completed);
        // A duck still swimming in cannot be dragged, so its seat stays empty.
        ship.SetInfo(0, new List<int>(), true);
        Run.Wait(2.5f);
        Assert.False(Fills("drag Duck(Clone) Seat1"));
    }

    [Fact]
    public void Ship_FreeSeatsFillInOrderAroundAboardOnesThenTheShipLeaves()
    {
        var completed = new List<GameObject>();
        int[] ops = new int[1];
        Ship ship = Round(4, new List<int> { 1 }, false, completed, ops);
        Assert.True(ship.duckDropList[1].duckImg.activeSelf);
        Assert.False(Run.IsActive("Balloon"));
        Assert.False(Fills("drag Duck(Clone) Seat3"));
        Assert.True(Fills("drag Duck(Clone) Seat1"));
        Assert.False(ship.duckDropList[0].balloonImg.activeSelf);
        Assert.False(Fills("drag Duck(Clone) Seat2")); // aboard from the start
        Assert.False(Fills("drag Duck(Clone) Seat4"));
        Assert.True(Fills("drag Duck(Clone) Seat3"));
        Assert.True(Fills("drag Duck(Clone) Seat4"));
        Run.Wait(3.1f);
        Assert.Empty(completed);
        Assert.True(Fills("drag Duck(Clone) Seat5"));
        Run.Wait(3.1f);
        Assert.Equal(new[] { ship.gameObject }, completed);
        Assert.Equal("Hull @-2200,150 sprite=ship", Run.Shown("Hull"));
        Assert.Equal(7, ops[0]); // one a drag
    }
}
