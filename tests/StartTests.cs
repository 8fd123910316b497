/// <summary>
/// Starts without a network, checks the failure tip, then plays offline and checks that the timed
/// game shows six archers and a flying bird.
/// </summary>
public class StartTests
{
    [Fact]
    public void HomeFailsToConnectThenOfflinePlayReachesGamePlay()
    {
        using var s = new Session(online: false).Start();
        s.Do("wait 3");
        Assert.Equal("NETWORK CONNECTION FAILED, PLEASE CHECK THE NETWORK", s.Text("WorkOff/tip"));
        s.Do("click HomeManager.GoWorkOff", "click HomeManager.GoToLimitTimeModel", "wait 10");
        List<string> screen = s.Screen();
        Assert.StartsWith("== GamePlay", screen[0]);
        Assert.Equal(6, screen.Count(l => l.StartsWith("archer ")));
        Assert.Contains(screen, l => l.StartsWith("bird ") && l.EndsWith("flying"));
    }
}
