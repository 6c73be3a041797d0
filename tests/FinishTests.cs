/*
 * Two xUnit tests drive a level to its finish panel through the Run helpers. Each enters a level,
 * waits past the opening, calls that level's ReturnMainLevel, then advances time and clicks
 * objects by name. The checks read the output that Run.Do returns (host calls as JSON and sound
 * lines), the active scene's name, and which objects are active. F1 follows the bubble waves and
 * the next-level request to the host, and F2 checks that the return button reaches MainLevel
 * without asking for another level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FinishTests
{
    static int Bubbles() { return Player.Active().Count(g => g.name == "Bubble(Clone)"); }

    static string Skeleton(string bubble) { return Player.Describe(Player.Find(bubble).transform.Find("SkeletonGraphic").gameObject); }

    [Fact]
    public void F1_PanelBlowsSixWavesThenNextLevelAsksTheHostForTheNext()
    {
        Run.Enter(2);
        Run.Wait(2);   // past the opening, as at the level's end
        Run.Get<Level2>("Level2").ReturnMainLevel();
        string output = Run.Do("wait 0.1");
        Assert.Contains("\"s1\":\"EndLevel\",\"s2\":\"2\"", output);
        Assert.Contains("sound levelEnd (loop)", output);
        Assert.Contains("sound level6/太棒了", output);
        Assert.Contains("sound 吹泡泡", output);
        Assert.Equal(5, Bubbles());
        Assert.Contains("泡泡碎了", Run.Do("click Bubble(Clone)#3"));
        Run.Wait(0.1f);
        Assert.Contains("anim=bomb", Skeleton("Bubble(Clone)#3"));
        Assert.DoesNotContain("anim=", Skeleton("Bubble(Clone)#2"));

        Run.Wait(6);
        // Thirty is five bubbles a wave times six waves, matching the five counted after the first
        // wave.
        Assert.Equal(30, Bubbles());
        Assert.False(Run.IsActive("Board"));
        Run.Do("wait 2.4", "click NextLevelBtn", "wait 0.1");   // still coming in: the tap does nothing
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.False(Run.IsActive("ReturnMainBtn"));

        output = Run.Do("wait 1", "click LevelShareBtn", "click NextLevelBtn", "wait 0.2");
        Assert.Contains("\"type\":\"levelEndShare\",\"goName\":\"FinishPanel(Clone)\",\"funcName\":\"CallBackLevelEndShare\",\"data\":{\"scenceId\":\"2\"}", output);
        Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
        Assert.Contains("\"type\":\"getLevelStatus\",\"goName\":\"MainPanel\",\"funcName\":\"CallBackEnterLevel\",\"data\":{\"scenceId\":3}", output);
        Assert.True(Run.IsActive("PayGO"));
    }

    [Fact]
    public void F2_ReturnButtonGoesToTheMenuEvenAfterNextLevelEnteredALevel()
    {
        Run.Enter(1);
        // With level 2 unlocked on the host, NextLevelBtn enters Level2 at once, so the return tap
        // below starts from inside a level.
        Host.HostApp.Unlock(2);
        Run.Wait(2);
        Run.Get<Level1>("Level1").ReturnMainLevel();
        Run.Do("wait 10", "click NextLevelBtn", "wait 0.2");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);   // the menu entered it at once
        string output = Run.Do("click ReturnBtn", "wait 0.2");
        Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("getLevelStatus", output);   // the next level is forgotten
    }
}
