/*
 * Checks controls that belong to a round, its ads and its weather. Board size is saved, pause
 * freezes the clock, retry reloads GamePlay, and pause is ignored after the game ends. Banners, a
 * single interstitial and a video reward are read from the host's "[admob]" and "[ads]" output
 * lines, and the iPhone platform takes the iOS ad ids. The weather's darkness, sun tint and sun,
 * rain or cloud choice are checked against a set hour across eight seeds.
 */
using UnityEngine;

/// <summary>The round's own controls, its ads and its weather.</summary>
public class RoundTests
{
    [Fact]
    public void BoardSizePauseReplayQuitAndGameOver()
    {
        using var s = PlayTests.Play("LimitTime", online: false);
        // The small board replaces the big one, and the choice is saved in PrefsUtil.
        s.Do("click GameUIManager.ChangeBigOrSmallBoard");
        Assert.False(GameUIManager.instance.scoreBoard.activeSelf);
        Assert.True(GameUIManager.instance.scoreBoardSmall.activeSelf);
        Assert.Equal(BoardScoreModel.Small, PrefsUtil.GetBoardScoreModel());

        s.Do("click GameManager.Pause");
        string time = s.Text("GameUI/limitTime/time");
        // While paused, the clock text stays the same through three seconds of waiting; after
        // Resume it moves again.
        s.Do("wait 3");
        Assert.Equal(time, s.Text("GameUI/limitTime/time"));
        Assert.Equal(Session.Lang(LangKey.ChallPause), s.Text("GameManager/pause/title"));
        s.Do("click GameManager.Resume", "wait 3");
        Assert.NotEqual(time, s.Text("GameUI/limitTime/time"));

        // Retry reloads GamePlay and counts the second game in gamePlayNum.
        s.Do("click GameUIManager.Retry", "wait 5");
        Assert.Equal(Scenes.GamePlay, Engine.ActiveScene);
        Assert.Equal(2, GameParam.gamePlayNum);
        // After 195 seconds the round is over, so Pause shows no pause title and leaves timeScale
        // at 1.
        s.Do("wait 195", "click GameManager.Pause");
        Assert.Null(s.Text("GameManager/pause/title"));
        Assert.Equal(1, Time.timeScale);
        s.Do("click GameUIManager.BackToHome", "wait 5");
        Assert.Equal(Scenes.Home, Engine.ActiveScene);
    }

    [Fact]
    public void BannersEachScreenAnInterstitialEveryFourthGameAndTheVideoPaysOnce()
    {
        int total = Constants.GamePlayTotalTime;
        // The round is cut to 30 seconds so that the following retries stay short. The finally
        // block restores the round length and the Android platform whatever fails.
        Constants.GamePlayTotalTime = 30;
        try
        {
            using var s = PlayTests.Play("LimitTime");
            // The banner lines are checked in order after the common "[admob] banner defaultBanner
            // " prefix is stripped.
            Assert.Equal(new[] { "smart bottom", "400x200 middle", "smart top", "smart bottom" },
                s.Output.Where(l => l.StartsWith("[admob] banner")).Select(l => l.Substring("[admob] banner defaultBanner ".Length)));
            while (PlayTests.Player().myScore < 50) PlayTests.Hit(s, PlayTests.Birds().First());
            s.Do("wait 35");
            long gold = GameParam.userInfo.goldNum;
            s.Do("click GameUIManager.PlayVideoAds", "wait 0.5");
            Assert.Contains("[ads] video rewardedVideo shown to the end", s.Output);
            Assert.False(GameUIManager.instance.videoBtn.activeSelf);
            long paid = GameParam.userInfo.goldNum - gold;
            // The video pays between 2 and 10 gold, hides its button, and names the amount. A
            // second claim for the same game is refused with code 409.
            Assert.InRange(paid, 2, 10);
            Assert.Equal(string.Format(LangUtil.GetValue(LangKey.PlayAdGetGold), paid), s.Text("GameUI/videoMsg/text"));
            Assert.Contains("\"code\":409", s.Post("/game/sendGameResultAddGold.do", "id", "1"));

            Assert.DoesNotContain("[admob] interstitial shown", s.Output);
            // No interstitial shows after the first game. After two retries, with gamePlayNum at
            // 3, exactly one has been shown.
            s.Do("click GameUIManager.Retry", "wait 55", "click GameUIManager.Retry", "wait 55");
            Assert.Equal(3, GameParam.gamePlayNum);
            Assert.Single(s.Output, "[admob] interstitial shown");

            // An iPhone takes the iOS ad unit ids.
            Application.platform = RuntimePlatform.IPhonePlayer;
            // Once the platform reads IPhonePlayer, AdsUtil returns the iOS map's ids.
            Assert.Equal(AdsValue.IosMap[AdsKey.Banner], AdsUtil.GetValue(AdsKey.Banner));
        }
        finally
        {
            Application.platform = RuntimePlatform.Android;
            Constants.GamePlayTotalTime = total;
        }
    }

    [Theory]
    [InlineData(12)]
    [InlineData(0)]
    public void TheWeatherFollowsTheHour(int hour)
    {
        // Hour 0 counts as night and hour 12 as day.
        bool night = hour == 0;
        var seen = new HashSet<string>();
        using var s = new Session(online: false);
        Session.SetHour(hour);
        for (int seed = 1; seed <= 8; seed++)
        {
            // Each seed restarts the app offline and opens a time round, so each seed can draw a
            // different weather.
            s.Start(seed: seed).Do("wait 1", "click HomeManager.GoWorkOff", "click HomeManager.GoToLimitTimeModel", "wait 7");
            WeatherManager weather = s.Get<WeatherManager>();
            bool dark = weather.nightObjs.All(o => o.activeSelf);
            bool sun = weather.sun.gameObject.activeSelf;
            // The night objects are all on exactly when it is night or the sun is hidden. The
            // sun's red is 0.85 at night and 1 by day, and rain never comes with the sun.
            Assert.Equal(night || !sun, dark);
            Assert.Equal(night ? 0.85f : 1f, weather.sun.color.r);
            if (weather.rain.activeSelf) Assert.False(sun);
            seen.Add(sun ? "sun" : weather.rain.activeSelf ? "rain" : "cloud");
        }
        // Across the eight seeds the sun must appear along with at least one other kind. Cloud
        // must appear by day and never at night.
        Assert.True(seen.Contains("sun") && seen.Count > 1 && seen.Contains("cloud") != night, string.Join(",", seen));
    }
}
