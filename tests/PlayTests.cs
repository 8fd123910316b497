using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The play jobs through the real GamePlay scene, its frames and the server stand-in.</summary>
public class PlayTests
{
    /// <summary>Starts a mode from Home (online, or offline after the failed connection) and waits for control.</summary>
    public static Session Play(string mode, bool online = true, Session s = null)
    {
        // A session is created only when none is passed in. Offline it has no server, so Start
        // points at an unreachable port and the round begins after GoWorkOff.
        s ??= new Session(online);
        if (online) s.Login();
        else s.Start().Do("wait 1", "click HomeManager.GoWorkOff");
        // The 13-second wait covers the scene load up to the moment the player has control.
        s.Do("click HomeManager.GoTo" + mode + "Model", "wait 13");
        return s;
    }

    /// <summary>
    /// Single throws unless exactly one PeopleAction has isMe set.
    /// </summary>
    public static PeopleAction Player() => Engine.Objects.Select(o => o.GetComponent<PeopleAction>()).Single(p => p != null && p.isMe);

    /// <summary>
    /// Only birds that are active in the hierarchy and not dead count as targets.
    /// </summary>
    public static IEnumerable<BaseBird> Birds() => Engine.Objects.Select(o => o.GetComponent<BaseBird>()).Where(b => b != null && b.gameObject.activeInHierarchy && !b.isDead);

    /// <summary>The player shoots on the fixed pad; after the given time, each bird in turn is put in the arrow's way.</summary>
    public static void Hit(Session s, BaseBird bird, float after = 0) => Hit(s, after, bird);

    public static void Hit(Session s, float after, params BaseBird[] birds)
    {
        s.Do("drag OnShootStayPressed 0 0 30 60");
        // Of the player's active arrows, the one nearest the player is taken as the one just shot,
        // since earlier arrows are farther along.
        ArrowShoot arrow = Engine.Objects.Select(o => o.GetComponent<ArrowShoot>())
            .Where(a => a != null && a.gameObject.activeSelf && a.peopleAction.isMe)
            .OrderBy(a => Vector3.Distance(a.transform.position, Player().transform.position)).First();
        s.Do("wait " + after);
        foreach (BaseBird bird in birds)
        {
            Vector3 from = arrow.transform.position;
            s.Do("wait 0.02");
            // The bird is placed one step ahead by extending the arrow's last 0.02-second move:
            // after − before + after. For example, a move from (1, 2) to (1.5, 2.4) puts the bird
            // at (2, 2.8).
            bird.transform.position = arrow.transform.position * 2 - from;
            s.Do("wait 0.02");
        }
        // The wait lets each hit resolve before the next shot or check.
        s.Do("wait 0.6");
    }

    [Fact]
    public void TimeModeScoresThePlayersHitsAndSendsTheResultWithBonuses()
    {
        using var s = Play("LimitTime");
        // Time mode holds six PeopleAction objects: the player and the others on the board.
        Assert.Equal(6, Engine.Objects.Count(o => o.GetComponent<PeopleAction>() != null));
        long gold = GameParam.userInfo.goldNum;
        BaseBird phoenix = Birds().Single(b => b.GetBirdType() == BirdType.RedBird);
        Hit(s, phoenix);
        Assert.True(phoenix.isDead);
        // The floating score text shows "+" and the player's score, which here comes from the
        // single hit.
        Assert.Equal("+" + Player().myScore, AddScoreManager.instance.scoreEntity.GetComponent<TextMesh>().text);
        while (Player().myScore < 50) Hit(s, Birds().First());
        Assert.Equal(Player().myScore + "", s.Text("GameUI/limitTime/score"));
        List<int> board = s.Texts("GameUI/board/score").Select(int.Parse).ToList();
        // The board's scores must already be in descending order.
        Assert.Equal(board.OrderByDescending(x => x), board);

        // 190 seconds runs past the round's end, so the clock reads 0:00 and exactly one result
        // has been sent.
        s.Do("wait 190");
        Assert.Equal("0:00", s.Text("GameUI/limitTime/time"));
        Assert.Equal(1, s.Requests("/game/sendGameResult.do"));
        Assert.Equal(string.Format(LangUtil.GetValue(LangKey.PlayDefineManyPlayer), "100.0"), s.Text("GameUI/result/tip"));
        Assert.Equal(string.Format(LangUtil.GetValue(LangKey.PlayShootPhoenxNum), 1), s.Text("GameUI/result/phoenixBonus/tip"));
        int place = GameUIManager.instance.names.ToList().FindIndex(n => n.text == GameParam.userInfo.nickname) + 1;
        // The place bonus is max(0, 3 − place) + 1, where place is 1-based: first gives 3, second
        // 2, third or lower 1. A nickname missing from names gives place 0 and a bonus of 4.
        int bonus = Math.Max(0, 3 - place) + 1;
        long gained = long.Parse(s.Text("GameUI/result/gained/gold").TrimStart('+'));
        Assert.Equal(gold + gained + bonus, GameParam.userInfo.goldNum);
        // The server holds the same gold after logging in again, and ranks the player first on the
        // time board.
        s.Login();
        Assert.Equal(gold + gained + bonus, GameParam.userInfo.goldNum);
        Assert.Equal(1, GameParam.userInfo.timeRank);
    }

    [Fact]
    public void LowScoresAndOfflineGamesAreNotSentAndAFailedSendCanBeResent()
    {
        // A zero-score round shows PlayResultNotGood and sends nothing.
        using (var low = Play("LimitTime"))
        {
            low.Do("wait 190");
            Assert.Equal(Session.Lang(LangKey.PlayResultNotGood), low.Text("GameUI/result/workOffTip"));
            Assert.Null(low.Text("GameUI/result/tip"));
            Assert.Equal(0, low.Requests("/game/sendGameResult.do"));
        }
        // An offline round shows the work-off text instead of a send result.
        using (var offline = Play("LimitTime", online: false))
        {
            offline.Do("wait 190");
            Assert.Equal(Session.Lang(LangKey.PlayYouPlayInWorkOffModel), offline.Text("GameUI/result/workOffTip"));
            Assert.Null(offline.Text("GameUI/result/tip"));
        }
        using var s = Play("LimitTime");
        while (Player().myScore < 50) Hit(s, Birds().First());
        string server = Constants.UrlServer;
        Constants.UrlServer = "http://127.0.0.1:9";
        s.Do("wait 190");
        Assert.Equal(Session.Lang(LangKey.IsSendDataFailed), s.Text("GameUI/result/tip"));
        Assert.Equal(Session.Lang(LangKey.PlayRetry), s.Text("GameUI/result/resendBtn/Text"));
        Constants.UrlServer = server;
        s.Do("click GameUIManager.ResendGameRecord", "wait 0.5");
        Assert.Equal(1, s.Requests("/game/sendGameResult.do"));
        Assert.StartsWith("+", s.Text("GameUI/result/gained/gold"));
        Assert.Null(s.Text("GameUI/result/resendBtn/Text"));
    }

    [Fact]
    public void ArrowModeEndsWithTheThirtiethArrow()
    {
        using var s = Play("LimitArrow");
        Assert.Equal("30", s.Text("GameUI/limitArrow/arrows"));
        // 29 shots, each followed by half a second, leave one arrow and still allow control. The
        // thirtieth shot ends control, and two seconds later the result shows the final score.
        for (int i = 0; i < 29; i++) s.Do("drag OnShootStayPressed 0 0 30 60", "wait 0.5");
        Assert.Equal("1", s.Text("GameUI/limitArrow/arrows"));
        Assert.True(GameUIManager.instance.canControl);
        s.Do("drag OnShootStayPressed 0 0 30 60");
        Assert.False(GameUIManager.instance.canControl);
        s.Do("wait 2");
        Assert.Equal(s.Text("GameUI/limitArrow/score"), s.Text("GameUI/result/result"));
    }

    [Fact]
    public void FastModeTimesThePlayerAloneUntilTheLastBirdAndSendsTheTime()
    {
        using var s = Play("LimitFast");
        // Fast mode has the player alone against 17 birds.
        Assert.Single(Engine.Objects, o => o.GetComponent<PeopleAction>() != null);
        Assert.Equal(17, Birds().Count());
        Assert.Equal("17", s.Text("GameUI/limitFast/birds"));
        while (Birds().Any()) Hit(s, Birds().First());
        Assert.False(GameUIManager.instance.canControl);
        string time = s.Text("GameUI/limitFast/time");
        s.Do("wait 3");
        Assert.Equal(time, s.Text("GameUI/limitFast/time"));
        Assert.Equal(time, s.Text("GameUI/result/result"));
        Assert.Equal(1, s.Requests("/game/sendGameResult.do"));
        s.Login();
        // The server's birdScore is the shown time in seconds: 2'5" gives 2 × 60 + 5 = 125.
        Assert.Equal(int.Parse(time.Split('\'')[0]) * 60 + int.Parse(time.Split('\'')[1].TrimEnd('"')), GameParam.userInfo.birdScore);
    }
}
