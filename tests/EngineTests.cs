/*
 * Checks that the Sending popup hides itself after two seconds of scaled game time: it still shows
 * "done" at 1.9 seconds and is hidden by 2.1 seconds. With Time.timeScale at 0 it stays up through
 * three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EngineTests
{
    [Fact]
    public void SendingClosesItsPopupAfterTwoSecondsOfGameTime()
    {
        Engine.Reset();
        Sending sending = null;
        Engine.Build(() => sending = Host.Make.Fill(Host.Make.Add<Sending>("Sending", null, false)));
        sending.ShowResult("done");
        Engine.Run(1.9f);
        Assert.True(sending.gameObject.activeSelf);
        Assert.Equal("done", sending.tip.text);
        Engine.Run(0.2f);
        Assert.False(sending.gameObject.activeSelf);
        Time.timeScale = 0;
        sending.ShowResult("paused");
        Engine.Run(3);
        Assert.True(sending.gameObject.activeSelf);
    }
}
