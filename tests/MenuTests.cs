using Xunit;

public class MenuTests
{
    [Fact]
    public void M2_LockedLevelOpensPayPanelWithPriceAndPayNum()
    {
        Run.Start();
        Run.Wait(0.1f);
        string output = Run.Do("click Level3", "wait 0.1");
        Assert.Contains("\"type\":\"getLevelStatus\"", output);
        Assert.Contains("\"scenceId\":3", output);
        Assert.True(Run.IsActive("PayGO"));
        Assert.Equal("6 @0,150 sprite=price6", Run.Shown("6"));
        Assert.False(Run.IsActive("5"));
        Assert.Contains("text=\"1\"", Run.Shown("Text"));
        Assert.Contains("sprite=share_slider", Run.Shown("ShareBtn#2"));
    }
}
